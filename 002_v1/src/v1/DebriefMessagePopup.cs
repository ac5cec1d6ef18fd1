namespace v1
{
	/// <summary>
	/// The end of a level over the board: param "Win" or "WinBonus" (the score multiplier was on),
	/// or, from FailConfirmPopup, the fail type ("QUIT", "MOVE", "TIME", "BOMB", "SHUFFLE"). After
	/// showDuration it goes and opens the summary: WinPopup, or FailPopup ("Quit" after a quit,
	/// "Boom" after a bomb).
	/// </summary>
	public class DebriefMessagePopup : TimedMessagePopup
	{
		private bool isWin;
		private bool hasBonus;

		public DebriefMessagePopup()
		{
			showDuration = 2f;
		}

		public override void Init(string param)
		{
			base.Init(param);
			isWin = param.StartsWith("Win");
			hasBonus = param == "WinBonus";
		}

		public override void Start()
		{
			ShowText(isWin ? Localization.res.DebriefingWin : Localization.res.DebriefingLose);
			node.Find("Bonus").gameObject.SetActive(hasBonus);
			if (hasBonus)
			{
				Localization.setLocalizeText(node, "Bonus", Localization.res.GENERIC_Bonus_Score.ToUpper());
			}
		}

		protected override void TimeUp()
		{
			if (isWin)
			{
				PopupManager.inst.SpawnPopup(POPUP_TYPE.WinPopup, param);
			}
			else
			{
				PopupManager.inst.SpawnPopup(POPUP_TYPE.FailPopup, param == "QUIT" ? "Quit" : param == "BOMB" ? "Boom" : "");
			}
		}
	}
}
