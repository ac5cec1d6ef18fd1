/*
 * UI button handlers read a number or a tag from this object's InputField and pass it to the
 * ZendaTor singleton's wallet, health or tag calls. Each handler then clears the field and hides
 * configUserActionsObject. The health and tag handlers also show the result in the ConsoleText
 * object, which Start must find first.
 */
using UnityEngine;

using ZendaTorUtil;
using UnityEngine.UI;

public class UserActions : MonoBehaviour {

	public GameObject configUserActionsObject;
	/// <summary>
	/// Found by name in Start; it stays null if no object is named ConsoleText.
	/// </summary>
	private GameObject consoleText;

	// Use this for initialization
	void Start () {
		
		//Find the console text used to print debug values
		consoleText = GameObject.Find ("ConsoleText");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void gainVC(){
		// int.Parse throws on empty or non-numeric text, so the field is not cleared and the panel
		// stays open.
		ZendaTor.Instance.notifyBalanceIncrease("GOLD",int.Parse (this.GetComponent<InputField> ().text), ZendaTorWallet.WalletIncreaseReason.PURCHASE);
		this.GetComponentInChildren<InputField> ().text = string.Empty;
		configUserActionsObject.SetActive (false);
	}

	public void loseVC(){
		ZendaTor.Instance.notifyBalanceDecrease("GOLD",int.Parse (this.GetComponent<InputField> ().text), ZendaTorWallet.WalletDecreaseReason.PURCHASE);
		this.GetComponentInChildren<InputField> ().text = string.Empty;
		configUserActionsObject.SetActive (false);
	}

	public void loseHealth() {
		// The new health value returned here is what the console shows.
		int newHealth = ZendaTor.Instance.CharacterProfile.decreaseUserHealth (int.Parse (this.GetComponent<InputField> ().text));
		this.GetComponentInChildren<InputField> ().text = string.Empty;
		consoleText.GetComponent<Text> ().text = "New Health is: " + newHealth.ToString ();
		configUserActionsObject.SetActive (false);
	}

	public void gainHealth() {
		int newHealth = ZendaTor.Instance.CharacterProfile.increaseUserHealth (int.Parse (this.GetComponent<InputField> ().text));
		this.GetComponentInChildren<InputField> ().text = string.Empty;
		consoleText.GetComponent<Text> ().text = "New Health is: " + newHealth.ToString ();
		configUserActionsObject.SetActive (false);
	}

	public void setTag() {
		ZendaTor.Instance.UserProfile.addUserTag (this.GetComponent<InputField> ().text);
		string[] tags = ZendaTor.Instance.UserProfile.getUserTags ();
		// Rebuilds the whole tag list after each change; tags {a, b} give "Current Tags Are:
		// \na\nb\n".
		consoleText.GetComponent<Text> ().text = "Current Tags Are: \n";
		for (int i = 0; i < tags.Length;i++) {
			consoleText.GetComponent<Text> ().text += tags[i] + "\n";
		}
		this.GetComponentInChildren<InputField> ().text = string.Empty;
		configUserActionsObject.SetActive (false);
	}

	public void removeTag() {
		ZendaTor.Instance.UserProfile.removeUserTag (this.GetComponent<InputField> ().text);
		string[] tags = ZendaTor.Instance.UserProfile.getUserTags ();
		consoleText.GetComponent<Text> ().text = "Current Tags Are: \n";
		for (int i = 0; i < tags.Length;i++) {
			consoleText.GetComponent<Text> ().text += tags[i] + "\n";
		}
		this.GetComponentInChildren<InputField> ().text = string.Empty;
		configUserActionsObject.SetActive (false);
	}

}
