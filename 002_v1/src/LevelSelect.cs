using System.Collections.Generic;
using UnityEngine;
using v1;

/// <summary>
/// The map scene, the first scene. The code draws no map (no level buttons); the scene forwards
/// input to the popups opened on it, takes the messages to the level select (To = 5), and on Init
/// shows the automatic popups. After a won level that unlocked the next one, it opens the next
/// level's brief, unless an automatic popup turned that off.
/// </summary>
public class LevelSelect : AbstractLevelSelect
{
	private DailyRewardController dailyRewardController;

	private bool isPanelHilighted;

	/// <summary>
	/// True while the map plays a story sequence; the code has none, so it stays false.
	/// </summary>
	public bool IsPlayingStory { get; private set; }

	/// <summary>
	/// True while the map shows the arrival at a new world; the code has none, so it stays false.
	/// </summary>
	public bool IsArrivedNewWorld { get; private set; }

	public bool IsOpenBriefPopupAutomatically { get; set; }

	public bool IsPanelHilighted
	{
		get { return isPanelHilighted; }
	}

	public DailyRewardController DailyRewardController
	{
		get
		{
			if (dailyRewardController == null)
			{
				dailyRewardController = new DailyRewardController();
			}
			return dailyRewardController;
		}
	}

	public override void Start()
	{
		SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.AdventureScene);
		IsOpenBriefPopupAutomatically = true;
	}

	public override void Init()
	{
		new AutomaticPopupController().Show(this);

		if (UserInfoManager.UserInfo.isPassLevel)
		{
			// The pass is taken in by the map once.
			UserInfoManager.UserInfo.isPassLevel = false;
			UserInfoManager.Save();
			// A gate (chapter end) ahead is opened from the map by the player, not automatically.
			int nextLevel = UserInfoManager.UserInfo.GetLastUnlockedLevel();
			LevelData nextLevelData = IsOpenBriefPopupAutomatically && nextLevel < UserInfo.GATE_LEVEL_ID ? LevelDataManager.GetLevelData(nextLevel) : null;
			if (nextLevelData != null)
			{
				UserInfoManager.UserInfo.levelId = nextLevel;
				// The brief and the game read the level from here, as a tap on the map sets it.
				Main.inst.currentLevelData = nextLevelData;
				HilightPanel(true);
				PopupManager.inst.SpawnPopup(POPUP_TYPE.BriefPopup);
			}
		}
	}

	void Update()
	{
		ProcessInput();
		// The menu key opens the options (SceneStateManager.PressMenuButton: Open to 5).
		List<MessageData> messages = SceneStateManager.GetMessageDataListForThisDestination(MessageDefinition.LEVELSELECT_MANAGER);
		if (messages != null && messages.Exists(m => m.EventType == (int)SceneStateManager.SceneEvent.Open))
		{
			PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.OptionPopup);
		}
		SceneStateManager.ClearMessageDataFromDestination(MessageDefinition.LEVELSELECT_MANAGER);
	}

	public override bool ProcessInput(bool pressed, bool hold, bool released, Vector2 inputPosition, int fingerId)
	{
		return PopupManager.inst.ProcessInput(pressed, hold, released, GetRay(inputPosition));
	}

	public override bool MessageReciever(MessageData data)
	{
		if (data.To != MessageDefinition.LEVELSELECT_MANAGER)
		{
			return false;
		}
		if (data.EventType == GetMessageData.MessageType.CloseAllPopup)
		{
			PopupManager.inst.DespawnAllPopup();
		}
		// The other events (LEVEL_SELECT_EVENT_TYPE) redraw the map's panels, which are not drawn.
		return true;
	}

	public override void HilightPanel(bool on)
	{
		isPanelHilighted = on;
	}

	/// <summary>
	/// The seasonal event's gate; opened by the player from the map, or automatically.
	/// </summary>
	public void ShowSeasonalWorldPopup(bool openedByPlayer)
	{
		PopupManager.inst.SpawnPopup(POPUP_TYPE.SeasonalGatePopup, openedByPlayer ? "Map" : "Automatic");
	}

	/// <summary>
	/// The daily reward wheel; accessType says what opened it ("POPUP" when automatic).
	/// </summary>
	public void ShowDailyRewardPopup(string accessType)
	{
		RoulettePopup popup = PopupManager.inst.SpawnPopup(POPUP_TYPE.RoulettePopup, accessType) as RoulettePopup;
		if (popup != null)
		{
			popup.accessType = accessType;
			popup.SetupPopupData(DailyRewardController);
		}
	}

	public void ShowInviteRewardPopup()
	{
		PopupManager.inst.SpawnPopup(POPUP_TYPE.InviteRewardPopup);
	}
}
