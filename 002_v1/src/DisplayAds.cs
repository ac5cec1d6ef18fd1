using UnityEngine;

public class DisplayAds : MonoBehaviour {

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

	//show the ads panel and pass the current ads to the ad listener
	public void displayAds(){
		// Only the offers panel stays active; the user, action-switch and slot panels are hidden
		// so one menu shows at a time.
		switchUserActionObject.SetActive(false);
		configureUserActionObject.SetActive(false);
		performActionObject.SetActive(true);
		displaySlotsObject.SetActive(false);
		
		// Throws if no MyAdListener has run Start yet, since Instance is still null then.
		MyAdListener.Instance.minimalAdListener(ScientificRevenue.Instance.getCurrentAds());
	}
}
