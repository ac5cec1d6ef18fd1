/*
 * Starts the revenue session with debug mode on, then unlocks the switch, configure and perform
 * buttons and locks its own button so the session is started only once from here.
 */
using Scientificrevenue;
using UnityEngine;
using UnityEngine.UI;


public class StartSessionScript : MonoBehaviour {


	public GameObject switchUserButton;
	public GameObject configureUserButton;
	public GameObject performActionButton;

	private GameObject consoleText;

	// Use this for initialization
	void Start()
	{
		consoleText = GameObject.Find("ConsoleText");
	}

	// Update is called once per frame
	void Update()
	{

	}
	//Called when start session button is pressed
	public void startSession()
	{
		ScientificRevenue.Instance.setDebugMode(true);
		string sessionOptionsData = ScientificRevenue.Instance.sessionOptions(false, "en_US", true);
		// The first argument is the one SwitchUser fills from its input field; here it is fixed.
		ScientificRevenue.Instance.startSession("MinimalUnity", sessionOptionsData);

		consoleText.GetComponent<Text>().text = "Scientific Revenue Initilised";
		switchUserButton.GetComponent<Button>().interactable = true;
		configureUserButton.GetComponent<Button>().interactable = true;
		performActionButton.GetComponent<Button>().interactable = true;
		GetComponent<Button>().interactable = false;
	}
}
