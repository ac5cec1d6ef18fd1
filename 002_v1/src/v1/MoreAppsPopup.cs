/*
 * Shows a popup whose Start finds child objects under "TransformNode", places its background and
 * collects four buttons, then hands each input event to those buttons. The okay button closes the
 * popup through PopupManager and each other button opens an app store page. Input is ignored while
 * isEnableInput is false or toDestroy is set.
 */
using UnityEngine;

namespace v1
{
	public class MoreAppsPopup : BasePopup
	{
		private Button buttonOkay;
		private Button buttonDreamWalker;
		private Button buttonZentris;
		private Button buttonHotelMania;
		
		private bool isEnableInput = true;
		/// <summary>
		/// node must be assigned before setupBackgroundPosition and setupButtons run, since both
		/// look up their children under it.
		/// </summary>
		public override void Start ()
		{
			JCGenericEvents.Inst().EnterPopup("MoreAppsPopup");

			this.transform.localScale = Vector3.one;
			node = this.transform.Find("TransformNode");
			setupBackgroundPosition();
			setupButtons ();
			SetAllText ();
			toShow = true;
			isEnableInput = true;
		}

		private void setupBackgroundPosition()
		{
			Transform background = node.Find("Decoration/Background");
			background.localPosition = new Vector3(0f, 0f, 42);
			background.localScale = new Vector3(1f, 1.11f, 1f);
		}

		/// <summary>
		/// Each button is kept in its own field for ProcessInput and is also added to the inherited
		/// btnList.
		/// </summary>
		private void setupButtons(){
			buttonOkay = node.Find ("Board2/ButtonOkayContainer/ButtonOkay").GetComponent<Button> ();
			buttonDreamWalker = node.Find ("Board2/ButtonDreamWalker").GetComponent<Button> ();
			buttonHotelMania = node.Find ("Board2/ButtonHotelMania").GetComponent<Button> ();
			buttonZentris = node.Find ("Board2/ButtonZentris").GetComponent<Button> ();
			
			btnList.Add (buttonDreamWalker);
			btnList.Add (buttonHotelMania);
			btnList.Add (buttonZentris);
			btnList.Add (buttonOkay);
		}
		
		/// <summary>
		/// Every button is checked in turn, and the method returns false even when a press was
		/// handled.
		/// </summary>
		public override bool ProcessInput( bool pressed, bool hold, bool released, Ray ray )
		{
			if( !isEnableInput ){
				return false;
			}
			
			if(toDestroy)
			{
				return false;
			}
		
			if( buttonOkay != null && buttonOkay.ProcessInput( pressed, hold, released, ray ) )
			{
				// Despawning does not return early, so the remaining buttons are still checked in
				// this same call.
				PopupManager.inst.DespawnPopup(this, false, false);
			}
			
			if( buttonDreamWalker != null && buttonDreamWalker.ProcessInput( pressed, hold, released, ray ) )
			{
				Application.OpenURL("market://details?id=com.example.dontfall");
			}
			if( buttonHotelMania != null && buttonHotelMania.ProcessInput( pressed, hold, released, ray ) )
			{
				Application.OpenURL("market://details?id=com.example.hotelmania");
			}
			if( buttonZentris != null && buttonZentris.ProcessInput( pressed, hold, released, ray ) )
			{
				Application.OpenURL("market://details?id=com.example.isoblocks");
			}

			return false;
		}
	}
}
