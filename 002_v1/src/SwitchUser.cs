using Scientificrevenue;
using UnityEngine;
using UnityEngine.UI;

public class SwitchUser : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void switchUser(){

		//our previously existing user, will not be existing from now
		string sessionOptionsData = ScientificRevenue.Instance.sessionOptions(false, "en_US", true);
		// Starts a new session for whatever was typed, including an empty name.
		ScientificRevenue.Instance.startSession (this.GetComponentInChildren<InputField> ().text, sessionOptionsData);

		//clear the user field for new user for dev testing
		this.GetComponentInChildren<InputField> ().text = string.Empty;
		// Hides the switch-user panel after switching.
		this.gameObject.SetActive(false);

	}
}
