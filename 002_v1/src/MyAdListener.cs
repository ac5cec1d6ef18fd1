/*
 * Builds a grid of ad buttons from a hashtable of ads and, when one is selected, swaps the ads
 * panel for the slots panel and hands that ad's payment wall slots to MySlotsListener. Other
 * scripts reach it through Instance, which Start sets, so Start must run before minimalAdListener
 * or minimalShowWall are called.
 */
using Scientificrevenue;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MyAdListener : MonoBehaviour {

	private GameObject displayAdsObject;
	private GameObject displaySlotsObject;
	public GameObject AdPrefab;
	private Hashtable AdTable;
	private Hashtable ReverseAdTable;
	private bool isFlowStarted;
	//My Private InstanceReference
	private static MyAdListener s_instance = null;

	// Public InstanceReference
	public static MyAdListener Instance {
		get{
			return s_instance;
		}
	}

	// Use this for initialization
	void Start () {

		// Only the first instance registers and survives scene loads; a later copy leaves its
		// tables and panel references unset.
		if (s_instance == null) {

			s_instance = this;

	        AdTable = new Hashtable();
            ReverseAdTable = new Hashtable();
            isFlowStarted = false;

 			// GameObject.Find returns only active objects, so both panels must be active when
 			// Start runs.
 			displayAdsObject = GameObject.Find("DisplayAdsObject");
			displaySlotsObject = GameObject.Find("DisplaySlotsObject");

			DontDestroyOnLoad (this);
		}
	}

	//Listener for minimal ad flow and here you to create UI using Ads
	public void minimalAdListener(Hashtable ads){

            foreach (System.Collections.DictionaryEntry entry in ads)
            {

                ScientificRevenuePurchase.PaymentWallAd ad = (ScientificRevenuePurchase.PaymentWallAd)entry.Value;

                // Keys already shown are skipped, so calling this again only adds newly seen ads.
                if (!AdTable.ContainsKey(ad.key))
                {

                    // Two columns laid out from the count of ads placed so far: count 0 gives
                    // (-33, 114), 1 gives (200, 114), 3 gives (200, -119).
                    Vector3 position = new Vector3(-33 + 233 *(AdTable.Count % 2), 114 - 233 *  Mathf.Floor((AdTable.Count / 2)), 0);
					 
                    AdTable[ad.key] = (GameObject)Instantiate(AdPrefab, position, Quaternion.identity);
                    ReverseAdTable[AdTable[ad.key]] = ad.key;

			        ((GameObject)AdTable[ad.key]).GetComponent<SelectAd>().setAdKey(ad.key);
                	((GameObject)AdTable[ad.key]).transform.SetParent(displayAdsObject.transform, false);
					SRLogger.debug("myAdListener3");
			        ((GameObject)AdTable[ad.key]).GetComponentInChildren<Text>().text = 
						"\nID : " + ad.packageId + 
						"\nKey : " + ad.key + 
						"\nKind: " + ad.kind + 
						"\nHeading: " + ad.heading + 
						"\nShTitle: " + ad.shortTitle +
						"\nLTitle: " + ad.longTitle +
						"\nCrncyTitle: " + ad.currencyTitle +
						"\nCall: " + ad.callToAction +
						"\nExtra: " + ad.extra +
						"\nUrgency: " + ad.urgency;
                }

            }


	}

	public void minimalShowWall(string adKey){
		
		displayAdsObject.SetActive (false);
		displaySlotsObject.SetActive (true);
		MySlotsListener.Instance.myMinimalSlotListener (ScientificRevenue.Instance.getPaymentWallSlots (adKey));
	}
}
