using UnityEngine;

public class DisplayUserActions : MonoBehaviour {

	public GameObject userActionsObject;
	public GameObject switchUserActionObject;
	public GameObject performActionObject;
	public GameObject displaySlotsObject;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Opens the user actions panel and hides the switch-user, offers and slot panels.
	/// </summary>
	public void displayUserActions(){
		userActionsObject.SetActive(true);
		switchUserActionObject.SetActive(false);
		performActionObject.SetActive(false);
		displaySlotsObject.SetActive(false);
	}
}
