/*
 * Shows only the switch-user panel by activating it and deactivating the configure, perform-action
 * and slots panels, so just one of these panels stays visible.
 */
using UnityEngine;

public class DisplaySwitchUser : MonoBehaviour {

	public GameObject switchUserActionObject;
	public GameObject configureUserActionObject;
	public GameObject performActionObject;
	public GameObject displaySlotsObject;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void displaySwitchUser(){
		switchUserActionObject.SetActive(true);
		configureUserActionObject.SetActive(false);
		performActionObject.SetActive(false);
		displaySlotsObject.SetActive(false);
	}
}
