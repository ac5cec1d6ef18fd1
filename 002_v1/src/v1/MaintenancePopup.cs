namespace v1
{
	/// <summary>
	/// The server is under maintenance (BackendPopupChecker): the text, with the estimated time
	/// the server gave (the param) when it gave one. OK closes it.
	/// </summary>
	public class MaintenancePopup : BaseMediumPopup
	{
		public override void Start()
		{
			base.Start();
			Localization.setLocalizeText(node, "Text", Localization.res.MaintenanceModeText.ToUpper());
			if (param != string.Empty)
			{
				Localization.setLocalizeText(node, "Time", Localization.res.MaintenanceRemainingTime.ToUpper() + ": " + param);
			}
			closeButton = AddButton("ButtonOK", Localization.res.OK);
		}
	}
}
