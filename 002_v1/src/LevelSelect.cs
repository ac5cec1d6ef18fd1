using System.Collections.Generic;
using UnityEngine;
using v1;

/// <summary>
/// The map scene, the first scene. The code draws no map (no level buttons); the scene forwards
/// input to the popups opened on it, takes the messages to the level select (To = 5), and on Init
/// shows the automatic popups. After a won level that unlocked the next one (or a passed gate), it
/// opens the next level's brief, unless an automatic popup turned that off, and the prompts that
/// go with a newly unlocked level.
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
		ShowScorePassed();
		OpenPassedLevel();
	}

	/// <summary>
	/// After a level won with a new best score that passes a friend's, the friend's score and the
	/// player's (the score is stored only for a win).
	/// </summary>
	private void ShowScorePassed()
	{
		int level = UserInfoManager.UserInfo.levelId;
		ServerFriendScoreList friendScores = ServerUserManager.inst.serverFriendScoreList;
		if (!SceneManager.inst.previousSceneName.Contains("GameScreen") || friendScores == null || GameSceeneManager.Score != UserInfoManager.UserInfo.GetLevelHighScore(level))
		{
			return;
		}
		ServerFriendScore atLevel = friendScores.friendScoreList.Find(s => s.levelID == level);
		ServerFriendScoreDetail passed = atLevel == null ? null : atLevel.friendScores.Find(f => f.score >= GameSceeneManager.CurrentHiScore && f.score < GameSceeneManager.Score);
		ScorePassedPopup popup = passed == null ? null : PopupManager.inst.SpawnPopup(POPUP_TYPE.ScorePassedPopup) as ScorePassedPopup;
		if (popup != null)
		{
			popup.StoreCurrentLevel(level);
			popup.SetupFriendScore(passed);
		}
	}

	/// <summary>
	/// A level newly unlocked (after a win, or past a gate) becomes the map's level: its brief
	/// opens (a gate is opened by the player), and the rate-us and support-friend prompts when
	/// their services say so.
	/// </summary>
	private void OpenPassedLevel()
	{
		int gate = PassGate();
		if (!UserInfoManager.UserInfo.isPassLevel)
		{
			return;
		}
		// The pass is taken in by the map once.
		UserInfoManager.UserInfo.isPassLevel = false;
		UserInfoManager.Save();
		int nextLevel = UserInfoManager.UserInfo.GetLastUnlockedLevel();
		// The brief, the game and the gate's popup read the level from here, as a tap on the map sets it.
		UserInfoManager.UserInfo.levelId = nextLevel;
		Main.inst.currentLevelData = LevelDataManager.GetLevelData(nextLevel);
		if (IsOpenBriefPopupAutomatically && nextLevel < UserInfo.GATE_LEVEL_ID && Main.inst.currentLevelData != null)
		{
			HilightPanel(true);
			PopupManager.inst.SpawnPopup(POPUP_TYPE.BriefPopup);
		}
		v2.RateUsService.Instance.OnLevelUnlocked(nextLevel);
		v2.SupportFriendService.Instance.OnLevelUnlocked(nextLevel);
		if (v2.RateUsService.Instance.CanRate)
		{
			PopupManager.inst.SpawnPopup(POPUP_TYPE.RateUsPopup);
		}
		if (v2.SupportFriendService.Instance.CanSupport)
		{
			PopupManager.inst.SpawnPopup(POPUP_TYPE.SupportFriendPopup);
		}
		if (gate > 0)
		{
			PopupManager.inst.SpawnPopup(POPUP_TYPE.ShareEventPopup, gate.ToString());
		}
	}

	/// <summary>
	/// A gate passed (won as a level, or with its passports bought: its high score is the
	/// passports it needs) opens the next chapter's first level; the gate's id, or 0.
	/// </summary>
	private int PassGate()
	{
		int gate = UserInfoManager.UserInfo.GetLastUnlockedLevel(false, false);
		int chapter = gate - UserInfo.GATE_LEVEL_ID;
		if (chapter < 1 || chapter > LevelDataManager.Chapters.borderLevelList.Count || UserInfoManager.UserInfo.GetLevelHighScore(gate) < UserInfo.PASSPORTS_PER_GATE)
		{
			return 0;
		}
		int firstLevel = LevelDataManager.Chapters.borderLevelList[chapter - 1].level + 1;
		if (UserInfoManager.UserInfo.GetLevelUnlocked(firstLevel))
		{
			return 0;
		}
		UserInfoManager.UserInfo.SetLevelUnlocked(firstLevel, true);
		UserInfoManager.UserInfo.isPassLevel = true;
		return gate;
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
		else if (data.EventType == GetMessageData.MessageType.UpdateFullPassport)
		{
			// The passports bought make the gate's count up to what it needs.
			int gate = UserInfoManager.UserInfo.GetLastUnlockedLevel(false, false);
			UserInfoManager.UserInfo.SetLevelHiscore(gate, UserInfoManager.UserInfo.GetLevelHighScore(gate) + UserInfoManager.UserInfo.passport);
			OpenPassedLevel();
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
