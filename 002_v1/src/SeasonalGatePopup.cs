using UnityEngine;
using v1;

/// <summary>
/// The seasonal event's gate on the map (LevelSelect.ShowSeasonalWorldPopup). While the event
/// runs it welcomes the player, and Play opens the event's map when it has one; once completed it
/// congratulates. Close closes it.
/// </summary>
public class SeasonalGatePopup : BaseBigPopup
{
	private Button buttonPlay;

	private Button buttonClose;

	public override void Start()
	{
		base.Start();
		SeasonalEventManager seasonal = SeasonalEventManager.GetInstance();
		bool completed = seasonal.IsCompleted;
		Localization.setLocalizeText(node, "Text", (completed ? Localization.res.Seasonal_Congrats_Message : Localization.res.Seasonal_WelcomeTo_Map_Message).ToUpper());

		buttonClose = node.Find("ButtonClose").GetComponent<Button>();
		btnList.Add(buttonClose);
		if (!completed && seasonal.HasMap && seasonal.CheckCachIsSeasonEventActive)
		{
			buttonPlay = node.Find("ButtonPlay").GetComponent<Button>();
			buttonPlay.SetText(Localization.res.Play.ToUpper());
			btnList.Add(buttonPlay);
		}
	}

	public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
	{
		if (toDestroy)
			return false;

		if (buttonClose != null && buttonClose.ProcessInput(pressed, hold, released, ray))
		{
			PopupManager.inst.DespawnPopup(this);
			return true;
		}
		if (buttonPlay != null && buttonPlay.ProcessInput(pressed, hold, released, ray))
		{
			PopupManager.inst.DespawnPopup(this);
			SceneManager.inst.LoadSceneWithDifferentBackground(SeasonalEventManager.GetInstance().CurrentSeasonalEvent.SceneName, SeasonalEventManager.GetInstance().CurrentSeasonalEvent.BackgroundPrefab, false, false);
			return true;
		}
		return false;
	}
}
