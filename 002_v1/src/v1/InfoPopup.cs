namespace v1
{
	/// <summary>
	/// How to play the level, opened from its brief by the menu key: the objective's text. Close,
	/// or the menu or back key, goes back to the brief.
	/// </summary>
	public class InfoPopup : BaseMediumPopup
	{
		public override void Start()
		{
			base.Start();
			SetTexts(Localization.res.HowToPlay, BriefMessagePopup.ObjectiveText(Main.inst.currentLevelData));
			closeButton = AddButton("ButtonClose", Localization.res.OK);
			closeDestination = MessageDefinition.INFO_POPUP;
			SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.InstructionScene);
		}
	}
}
