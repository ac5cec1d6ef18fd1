/*
 * Turns the payment wall slots for a chosen ad into a column of slot buttons and reports a
 * purchase when one is pressed. SlotsTable maps each button GameObject to its slot's sku;
 * myMinimalSlotListener fills it, and purchaseSlot reads it and then destroys every button. Start
 * sets the shared Instance without a check, so the last MySlotsListener to start is the one the
 * other scripts reach.
 */
using Scientificrevenue;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MySlotsListener : MonoBehaviour {

		//My Private InstanceReference
		private static MySlotsListener s_instance = null;

		// Public InstanceReference
		public static MySlotsListener Instance {
			get{
				return s_instance;
			}
		}

	    private GameObject displaySlotsObject;

		public GameObject SlotPrefab;

	    private Hashtable SlotsTable;
	    private Hashtable ReverseSlotsTable;

	// Use this for initialization
	void Start () {
		s_instance = this;

		SlotsTable = new Hashtable();
		ReverseSlotsTable = new Hashtable();

		displaySlotsObject = GameObject.Find("DisplaySlotsObject");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void myMinimalSlotListener(ScientificRevenuePurchase.PaymentWallSlot[] slots)
    {

        // Buttons from a previous ad are destroyed first; the table keys are the button objects
        // themselves.
        if (SlotsTable.Count > 0)
        {

            foreach (System.Collections.DictionaryEntry entry in SlotsTable)
            {
                Destroy((GameObject)entry.Key);
            }

            SlotsTable.Clear();
            SlotsTable = new Hashtable();

        }

        for (int i = 0; i < slots.Length; i++)
        {
            SRLogger.debug(
                "\nPosition: " + slots[i].position +
                "\nIs Default: " + slots[i].isDefault +
                "\nTitle: " + slots[i].title +
                "\nSubTitle: " + slots[i].subTitle +
                "\nAdjustment: " + slots[i].adjustment +
                "\nBadge: " + slots[i].badge +
                "\nExtra: " + slots[i].extra +
                "\nPrice: " + slots[i].price +
                "\nOriginalPrice: " + slots[i].originalPrice +
                "\nSKU: " + slots[i].sku +
                "\nAmount: " + slots[i].amount +
                "\nTotalAmount: " + slots[i].totalAmount +
                "\nAdjustmentAmount: " + slots[i].adjustmentAmount +
                "\nAdjustmentExtra: " + slots[i].adjustmentExtra +
                "\nReferenceCode: " + slots[i].referenceCode);

            // Buttons stack downward by the slot's position field, 80 units apart: position 0 sits
            // at y 160, position 2 at y 0.
            Vector3 position = new Vector3(100, 160 - slots[i].position * 80, 0);
            GameObject newSlot = (GameObject)Instantiate(SlotPrefab, position, Quaternion.identity);
            newSlot.GetComponentInChildren<Text>().text = slots[i].title + " " + slots[i].adjustment + " " + slots[i].badge + " " + slots[i].price + " " + slots[i].extra;
            newSlot.transform.SetParent(displaySlotsObject.transform, false);

            // The button object is the key, so purchaseSlot can look up the sku from the clicked
            // button alone.
            SlotsTable[newSlot] = slots[i].sku;
        }

    }

	public void purchaseSlot(GameObject slot){

		string manageCommission = "{\n\"orderId\":\"123\",\n\"packageName\":\"123\",\n\"productId\":\"123\",\n\"purchaseState\":\"123\",\n\"purchaseTime\":1234134134,\n\"developerPayload\":\"123\",\n\"purchaseToken\":\"123\"\n}";
		string signData = "PURCHASE_SIGNATURE_PLACEHOLDER";
							
		// A button not in the table sends no purchase notifications but still closes the panel
		// below.
		if (SlotsTable.ContainsKey(slot)){

           ScientificRevenuePurchase.SignedPaymentWall swp;
            
            // The first argument to notifyPurchaseStart differs between Android and every other
            // platform; the second is the slot's sku.
            if (Application.platform == RuntimePlatform.Android){
                swp = ScientificRevenue.Instance.notifyPurchaseStart("GOLD", (string)SlotsTable[slot]);
            }
            else{
                swp = ScientificRevenue.Instance.notifyPurchaseStart("bbq_bucks", (string)SlotsTable[slot]);
            }

			SRLogger.debug ("Got Signed Response: "+ swp.signedJson);
			SRLogger.debug ("Got Signed Response: "+ swp.signature);
            // Success is reported with the same sku right after the start call, using the fixed
            // receipt and signature strings above.
            ScientificRevenue.Instance.notifyPurchaseSuccess((string)SlotsTable[slot], "USD", "1.99", manageCommission, signData);
		}

		// The panel closes and all slot buttons are destroyed whether or not a purchase was sent.
		displaySlotsObject.SetActive (false);
        if (SlotsTable.Count > 0){

            foreach (System.Collections.DictionaryEntry entry in SlotsTable){
                Destroy((GameObject)entry.Key);
            }

            SlotsTable.Clear();
            SlotsTable = new Hashtable();

        }

    }
}
