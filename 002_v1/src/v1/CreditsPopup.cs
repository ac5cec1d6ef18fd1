using UnityEngine;

namespace v1
{
	/// <summary>
	/// The credits: who made the game, and the privacy policy (PrivacyPolicyPopup, whose back
	/// opens the credits again). Back, or the back key, closes it.
	/// </summary>
	public class CreditsPopup : BaseMediumPopup
	{
		private Button buttonPrivacy;

		public override void Start()
		{
			base.Start();
			SetTexts(Localization.res.Credits, Localization.res.GameDevelopByLorriRix);
			buttonPrivacy = AddButton("ButtonPrivacy", Localization.res.PrivacyPolicy);
			closeButton = AddButton("ButtonBack", Localization.res.Back);
			closeDestination = MessageDefinition.CREDIT_POPUP;
			SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.CreditScene);
		}

		public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			if (toDestroy || buttonPrivacy == null || !buttonPrivacy.ProcessInput(pressed, hold, released, ray))
			{
				return base.ProcessInput(pressed, hold, released, ray);
			}
			ClosePopup();
			PopupManager.inst.SpawnPopup(POPUP_TYPE.PrivacyPolicyPopup);
			return true;
		}
	}
}
