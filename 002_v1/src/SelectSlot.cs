using UnityEngine;

public class SelectSlot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Passes its own GameObject because MySlotsListener keys its slot table by button object.
	/// </summary>
	public void selectSlot() {
		MySlotsListener.Instance.purchaseSlot (this.gameObject);
    }

}
