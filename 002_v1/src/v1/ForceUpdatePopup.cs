/*
 * Shows a mandatory update notice whose only button opens the store page. Start localizes the
 * message and the OK label, and this class acts on no scene-state messages.
 */
using UnityEngine;
namespace v1
{
	public class ForceUpdatePopup : BaseBigPopup
	{
		public Button okButton;

		public override void Start()
		{
			this.node = this.transform.Find("TransformNode");
			this.toShow = true;

			this.btnList.Add(this.okButton);
            okButton.SetText(Localization.res.OK.ToUpper());
			Localization.setLocalizeText(this.node, "Text", Localization.res.MandatoryUpdateText.ToUpper());
		}

		public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			if (this.toDestroy)
			{
				return false;
			}

			// Pressing OK opens the store page, skipping it when the URL is empty, and leaves the
			// popup open so it can be pressed again.
			if (this.okButton != null && this.okButton.ProcessInput(pressed, hold, released, ray))
			{
				string storeURL = GetStoreURL();

				if (storeURL != string.Empty)
				{
					Application.OpenURL(storeURL);
				}

				return true;
			}

			return false;
		}

		/// <summary> Gets the store URL to update to latest version. </summary>
		private string GetStoreURL()
		{

			return "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID";

		}

		/// <summary> Process state changed for scene state manager. </summary>
		protected override void CheckSceneStateMessage()
		{
		}
	}
}
