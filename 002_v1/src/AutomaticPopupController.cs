using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using v1;

/// <summary>
/// Class used to control popup visualization when level select is shown. It reserves space and criteria for popups being presented to player.
/// Note: All new types of popups that must be shown automatically (when level select is shown) require to add the script to the inherited class of
/// this class, configure its criteria and make the proper adjustments at the Show function below. The last option must be used if popup only shows when level select is centered.
/// It also allows to define a priority for displaying, so if a popup shows after another ones, the controller allows them to be visualized one after another.
/// </summary>
public class AutomaticPopupController
{
	public bool hasShownAlready = false;
	public List<AutomaticPopup> ToShowList { get { return toShowList; } }
	public LevelSelect LevelSelect { get { return levelSelect; } }

	LevelSelect levelSelect;
	List<AutomaticPopup> popupOrder = new List<AutomaticPopup>();
	List<AutomaticPopup> toShowList = new List<AutomaticPopup>();
	public AutomaticPopupController()
	{
		popupOrder.Add(new SalePackAutomaticPopup(this));
		popupOrder.Add(new AdventCalendarAutomaticPopup(this));
		popupOrder.Add(new MapChestsAutomaticPopup(this));
		popupOrder.Add(new MaplessSeasonalEndAutomatic(this));
		popupOrder.Add(new DailyProgressAutomaticPopup(this));
		popupOrder.Add(new WeekendGateAutomaticPopup(this));
		popupOrder.Add(new UnlimitedHeartEventAutomaticPopup(this));
		popupOrder.Add(new DailyEventGateAutomaticPopup(this));
		popupOrder.Add(new MaplessSeasonalAutomatic(this));
		popupOrder.Add(new SeasonalGateAutomaticPopup(this));
		popupOrder.Add(new DailyRewardAutomaticPopup(this));
		popupOrder.Add(new DailyChallengeAutomaticPopup(this));
		popupOrder.Add(new InviteFriendsAutomaticPopup(this));
	}

	/// <summary>
	/// Automatic for opening popups at start ups
	/// </summary>
	public void Show(LevelSelect levelSelect)
	{
		// The level select is stored first because the popups' ShouldShow and ShowPopup methods
		// read it through controller.LevelSelect.
		this.levelSelect = levelSelect;
		// The whole pass runs at most once per controller. It is skipped during story playback,
		// after passing a level, and on arrival at a new world, and in those cases hasShownAlready
		// stays false.
		if(!levelSelect.IsPlayingStory && !UserInfoManager.UserInfo.isPassLevel && !levelSelect.IsArrivedNewWorld && !hasShownAlready)
		{
			foreach(AutomaticPopup popupDetection in popupOrder)
			{
				// all popups in sequence
				if(popupDetection.ShouldShow())
				{
					toShowList.Add(popupDetection);
				}
			}
			
			if (toShowList.Count > 0)
			{
				// Queued popups are shown last-to-first, so the popup ranked highest in popupOrder
				// is spawned last. Because the queue is cleared only after this loop, each
				// ShowPopup still sees the full list.
				for (int i = toShowList.Count - 1; i >= 0; i--)
				{
					toShowList[i].ShowPopup();
				}
				toShowList.Clear();
			}

			hasShownAlready = true;
		}
	}
}

public abstract class AutomaticPopup
{
	protected bool wasAlreadyShown;

	protected AutomaticPopupController controller;
	protected HashSet<Type> allowedSimultaneousPopups = new HashSet<Type>();

	public AutomaticPopup(AutomaticPopupController controller)
	{
		this.controller = controller;
	}

	public virtual void ShowPopup()
	{
		// This marks the instance so that subclasses checking wasAlreadyShown do not offer it
		// again.
		wasAlreadyShown = true;
		// Any automatic popup that is shown turns off the level select's automatic brief popup.
		controller.LevelSelect.IsOpenBriefPopupAutomatically = false;
	}

	public virtual bool ShouldShow()
	{
		// The first candidate that is checked always passes this gate. A later candidate passes
		// only if it lists the type of every popup already queued as allowed alongside it. A popup
		// with an empty allowed set never joins a queue that already has entries.
		if (controller.ToShowList.Count > 0)
		{
			if (allowedSimultaneousPopups.Count > 0)
			{
				foreach (var item in controller.ToShowList)
				{
					if (!allowedSimultaneousPopups.Contains(item.GetType()))
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}

		return true;

	}
}

/// <summary>
/// A popup which controls showing a popup every "number" of sessions
/// </summary>
public abstract class LimitedBySessionAutomaticPopup : AutomaticPopup
{
	protected int showedPopupTimes;
	protected string playerPrefsKey;
	protected int sessionLimit = 2;

	public LimitedBySessionAutomaticPopup(string playerPrefsKey, AutomaticPopupController controller) : base(controller)
	{
		this.playerPrefsKey = playerPrefsKey;
		showedPopupTimes = PlayerPrefs.GetInt(playerPrefsKey);
	}

	public override bool ShouldShow()
	{
		// The stored count is the number of sessions left before this popup may show again. Each
		// call while the count is above zero uses up one session and saves the new count. For
		// example, with sessionLimit 2, a popup shown in one session is skipped in the next
		// session and becomes eligible in the session after that.
		if (base.ShouldShow() && wasAlreadyShown == false)
		{
			if (showedPopupTimes > 0)
			{
				showedPopupTimes--;
				PlayerPrefs.SetInt(playerPrefsKey, showedPopupTimes);
			}

			if (showedPopupTimes == 0)
			{
				return true;
			}

			// This stops the same instance from spending a second session in one run, because
			// ShouldShow can be called again on the same object.
			wasAlreadyShown = true;
		}

		return false;
	}

	public override void ShowPopup()
	{
		base.ShowPopup();
		// Showing the popup resets the countdown to the full limit and saves it, so the spacing
		// starts again from this session.
		showedPopupTimes = sessionLimit;
		PlayerPrefs.SetInt(playerPrefsKey, showedPopupTimes);
	}
}

public class DailyProgressAutomaticPopup : AutomaticPopup
{
	public DailyProgressAutomaticPopup(AutomaticPopupController controller) : base(controller)
	{
		allowedSimultaneousPopups.Add(typeof(MapChestsAutomaticPopup));
	}

	public override bool ShouldShow()
	{
		// This popup is offered only when the daily event is active and the last level was either
		// won or lost.
		return DailyEventManager.GetInstance().IsActive && (DailyEventManager.GetInstance().LevelWin || DailyEventManager.GetInstance().LevelLost) && base.ShouldShow();
	}

	public override void ShowPopup()
	{
		base.ShowPopup();

		if (DailyEventManager.GetInstance().IsComplete)
		{
			(PopupManager.inst.SpawnPopup(POPUP_TYPE.DailyGatePopup) as DailyGatePopup).SetupPopup(DailyGatePopup.PopupMode.COMPLETED);
		}
		else
		{
			(PopupManager.inst.SpawnPopup(POPUP_TYPE.DailyProgressPopup) as DailyProgressPopup).InitializePopup(DailyEventManager.GetInstance().LevelWin);
		}
	}
}

public class DailyEventGateAutomaticPopup : AutomaticPopup
{
	public DailyEventGateAutomaticPopup(AutomaticPopupController controller) : base(controller)
	{
		allowedSimultaneousPopups.Add(typeof(MapChestsAutomaticPopup));
	}

	public override bool ShouldShow()
	{
		return DailyEventManager.GetInstance().IsActive && !DailyEventManager.GetInstance().IsComplete && UserInfoManager.UserInfo.GetLastUnlockedLevel(true, true) > DailyEventManager.GetInstance().StartAfterLevel && !wasAlreadyShown && base.ShouldShow();
	}

	public override void ShowPopup()
	{
		base.ShowPopup();

		DailyGatePopup dailyGatePopup = PopupManager.inst.SpawnPopup(POPUP_TYPE.DailyGatePopup) as DailyGatePopup;
		dailyGatePopup.SetupPopup(DailyGatePopup.PopupMode.INPROGRESS);
	}
}

/// <summary>
/// Event popup gate. The popup shows when the event has just been completed.
/// </summary>
public class MaplessSeasonalEndAutomatic : AutomaticPopup
{
	public MaplessSeasonalEndAutomatic(AutomaticPopupController controller) : base(controller)
	{
		allowedSimultaneousPopups.Add(typeof(MapChestsAutomaticPopup));
	}

	public override bool ShouldShow()
	{
		return SeasonalEventManager.GetInstance().CheckCachIsSeasonEventActive && !SeasonalEventManager.GetInstance().HasMap && SeasonalEventManager.GetInstance().HasJustBeenCompleted && base.ShouldShow();
	}
	
	public override void ShowPopup()
	{
		base.ShowPopup();
		controller.LevelSelect.ShowSeasonalWorldPopup(false);
		// The flag is cleared after the popup is shown so that the completion popup appears only
		// once per completion.
		SeasonalEventManager.GetInstance().HasJustBeenCompleted = false;
	}
}


/// <summary>
/// Event popup gate. This type of popup can be shown every session until the player completes the event.
/// </summary>
public class MaplessSeasonalAutomatic : AutomaticPopup
{
	public MaplessSeasonalAutomatic(AutomaticPopupController controller) : base(controller)
	{
		allowedSimultaneousPopups.Add(typeof(MapChestsAutomaticPopup));
	}

	public override bool ShouldShow()
	{
		return SeasonalEventManager.GetInstance().CheckCachIsSeasonEventActive && !SeasonalEventManager.GetInstance().HasMap && !SeasonalEventManager.GetInstance().IsCompleted && UserInfoManager.UserInfo.GetLastUnlockedLevel(true, true) > SeasonalEventManager.GetInstance().CurrentSeasonalEvent.StartEventAfterLevelID && !wasAlreadyShown && base.ShouldShow();
	}

	public override void ShowPopup()
	{
		base.ShowPopup();
		controller.LevelSelect.ShowSeasonalWorldPopup(false);
	}
}

/// <summary>
/// Event popup gate. The popup shows if the event is active for the user.
/// </summary>
public class SeasonalGateAutomaticPopup : LimitedBySessionAutomaticPopup
{
	public SeasonalGateAutomaticPopup(AutomaticPopupController controller) : base("ShowedSeasonalPopup",controller)
	{
		sessionLimit = 2;
		allowedSimultaneousPopups.Add(typeof(MapChestsAutomaticPopup));
	}

	public override bool ShouldShow()
	{
		// passMonthlyGoal is true when the player has just unlocked the level right after the
		// event's start level. For example, if StartEventAfterLevelID is 40, the last unlocked
		// level must be 41.
		bool passMonthlyGoal = UserInfoManager.UserInfo.isPassLevel && UserInfoManager.UserInfo.GetLastUnlockedLevel(true, true) == (SeasonalEventManager.GetInstance().CurrentSeasonalEvent.StartEventAfterLevelID + 1);
		// While a weekend event is available, this popup gives way to it unless passMonthlyGoal is
		// true.
		if (WeekendEventManager.GetInstance().IsAvailable() && !passMonthlyGoal) //shows either weekend or this popup
		{
			return false;
		}
		if (SeasonalEventManager.GetInstance().CheckCachIsSeasonEventActive && SeasonalEventManager.GetInstance().HasMap && UserInfoManager.UserInfo.GetLastUnlockedLevel(true, true) > SeasonalEventManager.GetInstance().CurrentSeasonalEvent.StartEventAfterLevelID && !wasAlreadyShown)
		{
			// This path skips the session countdown in LimitedBySessionAutomaticPopup.ShouldShow,
			// so showedPopupTimes is not decremented here. Queue compatibility only blocks the
			// popup while the count is 0. When the count is above zero, only passMonthlyGoal can
			// let it show, and it then shows regardless of what is already queued.
			if (!base.ShouldShow() && showedPopupTimes == 0)
			{
				return false;
			}

			if (showedPopupTimes == 0 || passMonthlyGoal)
			{
				return true;
			}
		}

		return false;
	}

	public override void ShowPopup()
	{
		base.ShowPopup();
		controller.LevelSelect.ShowSeasonalWorldPopup(false);
	}
}


/// <summary>
/// Daily reward popup. Shows at most once a day when the reward is available.
/// </summary>
public class DailyRewardAutomaticPopup : AutomaticPopup
{
	public DailyRewardAutomaticPopup(AutomaticPopupController controller) : base(controller)
	{
		allowedSimultaneousPopups.Add(typeof(MapChestsAutomaticPopup));
	}

	public override bool ShouldShow()
	{
		// Players must have unlocked at least level 16 before this popup is offered.
		if(!controller.LevelSelect.DailyRewardController.IsOnCooldown() && UserInfoManager.UserInfo.GetLastUnlockedLevel(true, true) >= 16 && !wasAlreadyShown && base.ShouldShow())
		{
			
			if(PlayerPrefs.HasKey("LastShowedDailyReward"))
			{
				
				string result = PlayerPrefs.GetString("LastShowedDailyReward");
				
				// The saved value is written in the invariant culture and read back in it. One that
				// does not parse, written in a device culture, counts as a day ago.
				DateTime lastShowed;
				double days = DateTime.TryParse(result, CultureInfo.InvariantCulture, DateTimeStyles.None, out lastShowed) ? (DateTime.Now - lastShowed).TotalDays : 1;
				
				//make automatic on cooldown
				if(days >= 1)
				{
					return true;
				}				
				
			}
			else
			{
				return true;
			}
		}
		
		return false;
	}

	public override void ShowPopup()
	{
		base.ShowPopup();
		
		controller.LevelSelect.ShowDailyRewardPopup("POPUP");
		// The display time is recorded so the next check can measure the 24-hour gap from it.
		PlayerPrefs.SetString("LastShowedDailyReward", DateTime.Now.ToString(CultureInfo.InvariantCulture));
	}

}


public class MapChestsAutomaticPopup : AutomaticPopup
{
	public MapChestsAutomaticPopup(AutomaticPopupController controller) : base(controller) { }

	public override bool ShouldShow()
	{
		return base.ShouldShow() && MapChestController.inst.WasJustActivated;
	}

	public override void ShowPopup()
	{
		base.ShowPopup();
		GenericMessagePopup_MapTreasure genericPopup = (GenericMessagePopup_MapTreasure)PopupManager.inst.SpawnPopup(POPUP_TYPE.GenericMessagePopup_MapTreasure);
		// This uses only the first chest unit, so chestUnits must not be empty whenever
		// WasJustActivated is true.
		genericPopup.SetupChestData(MapChestController.inst.chestUnits[0]);
	}
}

public class DailyChallengeAutomaticPopup : AutomaticPopup
{
	public DailyChallengeAutomaticPopup(AutomaticPopupController controller) : base(controller) { }

	public override bool ShouldShow()
	{
		// This popup is only offered when the map was reached from a scene whose name contains
		// "GameScreen" and at least one contest reward is pending.
		return base.ShouldShow() && SceneManager.inst.previousSceneName.Contains("GameScreen") && CollectingContestManager.GetInstance().GetCurrentReward().Count > 0;
	}

	public override void ShowPopup()
	{
		base.ShowPopup();
		PopupManager.inst.SpawnPopup(POPUP_TYPE.DailyChallengePopup);
	}

}

/// <summary>
/// Days passed automatic popup on the current level select screen.
/// </summary>
public class DaysPassedAutomaticPopup : AutomaticPopup
{
	/// <summary>
	/// Subclasses must set both daysCooldown and localDataKey, because PlayerPrefs reads and writes
	/// use localDataKey directly.
	/// </summary>
	protected int daysCooldown;
	protected string localDataKey;

	public DaysPassedAutomaticPopup(AutomaticPopupController controller) : base(controller) { }

	public override bool ShouldShow()
	{
		if (base.ShouldShow())
		{
			if (PlayerPrefs.HasKey(localDataKey))
			{

				string result = PlayerPrefs.GetString(localDataKey);

				double days = (DateTime.Now - Convert.ToDateTime(result)).TotalDays;

				//make automatic on cooldown
				if (days >= daysCooldown)
				{
					return true;
				}

			}
			else
			{
				return true;
			}
		}

		return false;
	}

	public override void ShowPopup()
	{
		base.ShowPopup();

		PlayerPrefs.SetString(localDataKey, DateTime.Now.ToString());
	}

}
