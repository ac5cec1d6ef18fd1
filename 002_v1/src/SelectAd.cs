using UnityEngine;

public class SelectAd : MonoBehaviour {

	private string adKey;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// adKey is null until setAdKey runs, which MyAdListener does when building the button.
	/// </summary>
	public void selectAd(){
		MyAdListener.Instance.minimalShowWall (adKey);
	}

	public void setAdKey(string key){
		SRLogger.debug ("Setting AdKey: " + key);
		adKey = key;
	}
}
