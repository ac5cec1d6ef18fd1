/*
 * Records one-time onboarding funnel steps and recurring gameplay, shop, mail and social events,
 * and sends them to the analytics, ad and Facebook loggers. Each event starts from the same set of
 * default parameters and adds its own fields. PersistentStorage keys act both as once-only gates
 * and as stored UTC start times; later calls such as EnterLevel, FinishTutorialStep and the story
 * node methods measure elapsed seconds from a key written by an earlier call. A shared instance
 * carries state between calls: PlayLevel stores the level number that LevelSuccess and LevelFail
 * report, and setDataForReplay feeds the retry event in PlayLevel.
 */
using System;
using System.Collections.Generic;
using v1;

/// <summary>
/// The instance fields hold per-session play state, so calls must go through the same object
/// (normally GetInstance) for LevelSuccess, LevelFail and the retry event to see what PlayLevel and
/// setDataForReplay stored.
/// </summary>
public class JuiceCubesAnalytic
{
	/// <summary>
	/// Created lazily by GetInstance; the constructor is public, so an object created elsewhere
	/// does not share this instance's replay or level state.
	/// </summary>
	public static JuiceCubesAnalytic instance = null;

	#region	Enum & Delegate

	/// <summary>
	/// NOTE:
	///		- Please do not modify these numberings
	///		- If new enum need to be added, please append to the last position
	/// </summary>
	public enum FromScreen
	{
		/// <summary>
		/// Only the name reaches analytics, through ToString on the FromScreen parameter, so
		/// renaming a member changes the logged value.
		/// </summary>
		WelcomeScreen = 0,
		MapScreen = 1,
		GameScreen = 2,
		ComingSoonScreen = 3,
		OptionScreen = 4,
		LevelBrief = 5,
		LevelEndScreen = 6,
		LevelWin = 7,
		LevelLose = 8,
		PermaShop = 9,
		GoldShop = 10,
		ChapterGate = 11,
		StarterPack = 12,
		MailPopup = 13,
		DailyRewardPopup = 14,
	}

	/// <summary>
	/// MailBoxActivity maps each member to a fixed event name; the passport members map to 310 and
	/// 311 even though their numeric values run in the other order.
	/// </summary>
	public enum MailAction
	{
		ViewMessage = 0,
		AcceptAllMessage = 1,
		AccpetSomeMessage = 2,
		RequestHeart = 3,
		SendMove = 4,
		SendHeart = 5,
		SendPassport = 6,
		RequestPassport = 7,
	}

	/// <summary>
	/// Member names double as PersistentStorage keys through ToString in RecordStartTime and the
	/// story, booster and gate methods, so renaming one orphans any start time already stored under
	/// the old name.
	/// </summary>
	public enum RecordText
	{
		StartBrief1 = 0,
		StartBrief2 = 1,
		Debrief1 = 2,
		Debrief2 = 3,
		Booster1 = 4,
		GateNode1 = 5,
	}

	/// <summary>
	/// UserSupportAction logs these under the same event names MailBoxActivity uses for the
	/// matching mail actions.
	/// </summary>
	public enum SupportAction
	{
		RequestHeart = 0,
		SendMove = 1,
		SendHeart = 2,
	}

	#endregion

	/// <summary>
	/// Set by PlayLevel and read by LevelSuccess and LevelFail, which take no level argument; if
	/// PlayLevel has not run, they report 0 or the previous level.
	/// </summary>
	private int lastStartedLevelPlay;
	/// <summary>
	/// Set through setDataForReplay and cleared by PlayLevel after it logs one retry event, so each
	/// setDataForReplay(true, ...) produces at most one 002_RetryLevel.
	/// </summary>
	private bool isReplay = false;
	/// <summary>
	/// Only stored and returned by its setter and getter here; no event in this class reads it.
	/// </summary>
	private int goldSpentBeforeStartLevel;
	/// <summary>
	/// Results of the previous attempt, used by PlayLevel as the floor for LastScore and LastStar
	/// and reported directly as LastPercentComplete.
	/// </summary>
	private float previousMpc = 0.0f;
	private int previousScore = 0;
	private int previousStar = 0;

	public JuiceCubesAnalytic()
	{

	}

	/// <summary>
	/// Lazy creation with no locking; the first call creates the shared object and later calls
	/// return it.
	/// </summary>
	public static JuiceCubesAnalytic GetInstance()
	{
		if (instance == null)
		{
			instance = new JuiceCubesAnalytic();
		}

		return instance;
	}

	/// <summary>
	/// Builds a new dictionary on every call, so callers can add fields freely; they must not add
	/// any of these four keys, because Dictionary.Add throws on a duplicate key.
	/// </summary>
	Dictionary<string, string> generateDefaultParameters()
	{
		return new Dictionary<string, string>
		{
			{"FurthestLevelNumber", UserInfoManager.UserInfo.GetLastUnlockedLevel(false, false).ToString()},
			{"UDID", UniqueIdentifiers.Inst.GetDeviceID()},
			{"FacebookID", getFacebookID()},
			{"InstalledDate", UserInfoManager.UserInfo.installedDate},
		};
	}

	/// <summary>
	/// Returns an empty string when no Facebook user is set, so the FacebookID parameter is always
	/// present.
	/// </summary>
	string getFacebookID()
	{
		return ServerUserManager.inst.fbUser != null 
			? ServerUserManager.inst.fbUser.Id 
			: string.Empty;
	}

	/// <summary>
	/// Stores the first launch time once; later launches find the key and log nothing.
	/// </summary>
	public void StartGame()
	{
		StatusText.AddStatusText("JuiceCubesAnalytic.StartGame");

		// The stored UTC timestamp is the start point FinisnLoading measures from.
		if (PersistentStorage.SetStringIfNotExist("FirstTimeStartGame", DateTime.UtcNow.ToString()))
		{
			AnalyticsEventUtility.logEventWithParameters(
				"Funnel_00100_StartGame",
				generateDefaultParameters());
		}
	}

	/// <summary>
	/// Logs once, on the first finished load that follows a recorded first start, and reports the
	/// seconds elapsed since StartGame stored its timestamp.
	/// </summary>
	public void FinisnLoading()
	{
		// The Exists check runs first, so without a recorded start the finish key is never written
		// and a later call can still log.
		if (PersistentStorage.Exists("FirstTimeStartGame") &&
			PersistentStorage.SetStringIfNotExist("FirstTimeFinishLoadingGame", "true"))
		{
			var deltaSecond = calculateDeltaTime("FirstTimeStartGame");

			var parameters = generateDefaultParameters();
			parameters.Add("TimePassed", deltaSecond.ToString("0.00"));

			AnalyticsEventUtility.logEventWithParameters(
				"Funnel_00200_FinishLoading",
				 parameters);
		}
	}

	/// <summary>
	/// Logs the first entry into levels 1 to 21 once per level; levels outside that range and
	/// players in the weekly event log nothing.
	/// </summary>
	public void EnterLevel(int levelNumber)
	{
		if (isUserInWeeklyEvent()) return;

		// Funnel code per level, for example level 2 gives event "Funnel_00401_EnterLevel2".
		var levelDictionary = new Dictionary<int, string>
		{
			{1, "0300"}, {2, "0401"}, {3, "0501"}, {4, "0601"}, {5, "0701"}, {6, "0801"},
			{7, "1001"}, {8, "1101"}, {9, "1201"}, {10, "1301"}, {11, "1501"}, {12, "1601"},
			{13, "1701"}, {14, "1801"}, {15, "1901"}, {16, "2001"}, {17, "2101"}, {18, "2201"},
			{19, "2301"}, {20, "2401"}, {21, "2601"},
		};

		/* 
		 * NOTE:
		 * 		Every event for each level should have 2 sets of key value,
		 * 		PS key 1 : about user click in level page,
		 *		PS key 2 : about entering the level, so the event recorded would be
		 *					"TimePassed since user click play level"
		*/
		var levelString = levelNumber.ToString();
		var psStringFirstVisitKey	= "EnteringLevel" + levelString;
		var psStringClickedInKey	= "ClickedToPlayLevel" + levelString;

		var parameters = generateDefaultParameters();

		// Levels 2 to 21 also report seconds since StartBriefingScreen stored the
		// ClickedToPlayLevel time for that level.
		if (levelNumber > 1 && levelNumber <= 21)
		{
			// The first-visit key is written before the click key is checked, so entering a level
			// whose briefing time was never stored uses up the once-only gate, and that level's
			// event is never logged later.
			if (PersistentStorage.SetStringIfNotExist(psStringFirstVisitKey, "true") &&
				PersistentStorage.Exists(psStringClickedInKey))
			{
					var deltaSecond = calculateDeltaTime(psStringClickedInKey);
					parameters.Add("TimePassed", deltaSecond.ToString("0.00"));

					AnalyticsEventUtility.logEventWithParameters(
						"Funnel_0" + levelDictionary[levelNumber] + "_EnterLevel" + levelString,
						parameters);
			}
		}
		else if (levelNumber == 1)
		{
			// Level 1 has no briefing step, so it logs without TimePassed on the first entry.
			if (PersistentStorage.SetStringIfNotExist(psStringFirstVisitKey, "true"))
			{
				AnalyticsEventUtility.logEventWithParameters(
					"Funnel_0" + levelDictionary[levelNumber] + "_EnterLevel" + levelString,
					generateDefaultParameters());
			}
		}
	} 

	/// <summary>
	/// Logs the first briefing screen shown for levels 2 to 21 and stores the click time that
	/// EnterLevel later measures from.
	/// </summary>
	public void StartBriefingScreen(int levelNumber)
	{
		if (isUserInWeeklyEvent()) return;

		var parameterKvp = new Dictionary<int, string>
		{
			{2, "0400"}, {3, "0500"}, {4, "0600"}, {5, "0700"}, {6, "0800"},
			{7, "1000"}, {8, "1100"}, {9, "1200"}, {10, "1300"}, {11, "1500"}, {12, "1600"}, 
			{13, "1700"}, {14, "1800"}, {15, "1900"}, {16, "2000"}, {17, "2100"}, {18, "2200"},
			{19, "2300"}, {20, "2400"}, {21, "2600"}
		};

		// --
		if (levelNumber >= 2 && levelNumber <= 21)
		{
			var recordString = "DisplayedBriefingScreen_" + levelNumber.ToString();

			// The display gate is written first; if the click-time key already exists, the display
			// is still marked as recorded but no event is logged.
			if (PersistentStorage.SetStringIfNotExist(recordString, "true"))
			{
				recordString = "ClickedToPlayLevel" + levelNumber.ToString();

				if (PersistentStorage.SetStringIfNotExist(recordString, DateTime.UtcNow.ToString()))
				{
					AnalyticsEventUtility.logEventWithParameters(
						"Funnel_0" + parameterKvp[levelNumber] + "_BriefingScreenLevel" + levelNumber.ToString(),
						generateDefaultParameters());
				}
			}
		}
	}

	/// <summary>
	/// Logs the result screen once per level for levels 1 to 21, with a star count computed from
	/// the current level data and score.
	/// </summary>
	public void ResultScreen(int levelNumber)
	{
		if (isUserInWeeklyEvent()) return;

		// --
		var parameterKvp = new Dictionary<int, string>
		{
			{1, "0307"}, {2, "0410"}, {3, "0506"}, {4, "0602"}, {5, "0702"}, {6, "0808"},
			{7, "1002"}, {8, "1102"}, {9, "1202"}, {10, "1302"}, {11, "1502"}, {12, "1602"}, 
			{13, "1702"}, {14, "1802"}, {15, "1902"}, {16, "2002"}, {17, "2102"}, {18, "2202"},
			{19, "2302"}, {20, "2404"}, {21, "2602"}
		};

		// --
		if (levelNumber >= 1 && levelNumber <= 21)
		{
			var recordString = "FinishLevel" + levelNumber.ToString();

			if (PersistentStorage.SetStringIfNotExist(recordString, "true"))
			{
				recordString = "ResultScreenLevel" + levelNumber.ToString();

				var parameters = generateDefaultParameters();

				// get amount of star here
				var starCount = 0;
				// Stars equal the number of score targets reached; for targets 1000, 2000, 3000
				// and a score of 2500 the count is 2.
				var scoreTargetList = Main.inst.currentLevelData.scoreTarget;

				for (var ctr = 0; ctr < scoreTargetList.Count; ctr++)
				{
					if (GameSceeneManager.Score >= scoreTargetList[ctr]) starCount++;
				}

				parameters.Add("AmountOfStars", starCount.ToString());

				AnalyticsEventUtility.logEventWithParameters(
					"Funnel_0" + parameterKvp[levelNumber] + "_" + recordString,
					parameters
					);
			}
		}
	}

	/// <summary>
	/// Forwards every step to JCGenericEvents, then logs a funnel event only the first time the
	/// step starts and only for the level and step pairs in the table.
	/// </summary>
	public void StartTutorialStep(int levelNumber, int stepNumber)
	{
		if (isUserInWeeklyEvent()) return;

		var levelStepKvp = new Dictionary<int, Dictionary<int, string>>
		{
			{ 1, new Dictionary<int, string>
					{
						{1, "0301"},	{2, "0303"},	{3, "0305"}
					}
			},
			{ 2, new Dictionary<int, string>
					{
						{1, "0402"},	{2, "0404"},	{3, "0406"}, {4, "0408"}
					}
			},
			{ 3, new Dictionary<int, string>
					{
						{1, "0502"},	{2, "0504"}
					}
			},
			{ 6, new Dictionary<int, string>
					{
						{1, "0802"},	{2, "0804"},	{3, "0806"}
					}
			},
			{ 11, new Dictionary<int, string>
					{
						{1, "1502"}
					}
			},
			{ 20, new Dictionary<int, string>
					{
						{1, "2402"}
					}
			}
		};

		// Levels missing from the table fall back to an empty map, so the ContainsKey check below
		// skips logging without a lookup failure.
		var recordKvp = new Dictionary<int, string>();

		if (levelStepKvp.ContainsKey(levelNumber))
			recordKvp = levelStepKvp[levelNumber];

		// ----
		JCGenericEvents.Inst().StartTutorialStep(levelNumber, stepNumber);

		// ----
		var recordString =
			"StartTutorialLevel" + levelNumber.ToString() + "_Step_" +
			stepNumber.ToString();

		// The start time is stored for every level and step, even those with no funnel code,
		// because FinishTutorialStep checks that key before doing anything else.
		if (
			PersistentStorage.SetStringIfNotExist(recordString, DateTime.UtcNow.ToString()) &&
			recordKvp.ContainsKey(stepNumber)
			)
		{
			AnalyticsEventUtility.logEventWithParameters(
					"Funnel_0" + recordKvp[stepNumber] + "_StartStep" + stepNumber.ToString(),
					generateDefaultParameters());
		}
	}

	/// <summary>
	/// Logs the first completion of a tutorial step, with seconds since its start time and the
	/// invalid moves counted by CountInvalidLink.
	/// </summary>
	public void FinishTutorialStep(int levelNumber, int stepNumber)
	{
		if (isUserInWeeklyEvent()) return;

		var invalidMoveCount = 0;
		var deltaSecond = (float)0;

		var startTutorialRecordString = 
			"StartTutorialLevel" + levelNumber.ToString() + "_Step_" +
			stepNumber.ToString();

		// Must match the key format CountInvalidLink builds from the same level and step.
		var invalidMoveRecordString = "NumberOfInvalidMoveForTutorialLevel_" + levelNumber + "_Step_" + stepNumber.ToString();

		var levelStepKvp = new Dictionary<int, Dictionary<int, string>>
		{
			{ 1, new Dictionary<int, string>
					{
						{1, "0302"},	{2, "0304"},	{3, "0306"}
					}
			},
			{ 2, new Dictionary<int, string>
					{
						{1, "0403"},	{2, "0405"},	{3, "0407"}, {4, "0409"}
					}
			},
			{ 3, new Dictionary<int, string>
					{
						{1, "0503"},	{2, "0505"}
					}
			},
			{ 6, new Dictionary<int, string>
					{
						{1, "0803"},	{2, "0805"},	{3, "0807"}
					}
			},
			{ 11, new Dictionary<int, string>
					{
						{1, "1503"}
					}
			},
			{ 20, new Dictionary<int, string>
					{
						{1, "2403"}
					}
			}
		};

		var recordKvp = new Dictionary<int, string>();

		if (levelStepKvp.ContainsKey(levelNumber))
			recordKvp = levelStepKvp[levelNumber];

		// ----
		JCGenericEvents.Inst().FinishTutorialStep(levelNumber, stepNumber);

		// ----
		if (PersistentStorage.Exists(startTutorialRecordString))
		{
			var recordString =
				"FinishTutorialLevel" + levelNumber.ToString() + "_Step_" +
				stepNumber.ToString();

			// As in StartTutorialStep, steps with no funnel code log nothing.
			if (PersistentStorage.SetStringIfNotExist(recordString, "true") && recordKvp.ContainsKey(stepNumber))
			{
				var parameters = generateDefaultParameters();

				// ----
				deltaSecond = calculateDeltaTime(startTutorialRecordString);
				// Elapsed time comes from the start time StartTutorialStep stored, which the
				// enclosing Exists check guarantees is present.
				parameters.Add("TimePassed", deltaSecond.ToString("0.00"));

				if (PersistentStorage.Exists(invalidMoveRecordString))
				{
					// The reported count is one less than the stored value; for example, a stored
					// 3 gives InvalidMoves 2, and 0 when nothing was counted.
					invalidMoveCount = int.Parse(PersistentStorage.GetString(invalidMoveRecordString)) - 1;
				}

				parameters.Add("InvalidMoves", invalidMoveCount.ToString());

				AnalyticsEventUtility.logEventWithParameters(
						"Funnel_0" + recordKvp[stepNumber] + "_FinishStep" + stepNumber.ToString(),
						parameters);
			}
		}
	}

	/// <summary>
	/// Takes step before level, unlike the tutorial methods; swapping the arguments writes to
	/// another step's counter.
	/// </summary>
	public void CountInvalidLink(int stepNumber, int levelNumber, int moves = 1)
	{
		var invalidMoveRecordString = "NumberOfInvalidMoveForTutorialLevel_" + levelNumber + "_Step_" + stepNumber.ToString();

		if (PersistentStorage.Exists(invalidMoveRecordString))
		{
			// Adds to the existing counter; for example, a stored 2 plus the default 1 becomes 3.
			var tempValue = int.Parse(PersistentStorage.GetString(invalidMoveRecordString)) + moves;

			PersistentStorage.SetString(invalidMoveRecordString, tempValue.ToString());
		}
		else
		{
			// The first call for a step stores the moves value itself as the starting count.
			PersistentStorage.SetStringIfNotExist(invalidMoveRecordString, moves.ToString());
		}
	}

	/// <summary>
	/// Logs once per story node (1 or 2) with seconds since RecordStartTime stored the matching
	/// StartBrief time; values above 2 return at once.
	/// </summary>
	public void StoryNodeBrief(int number = 1)	
	{
		if (number > 2) return;

		var parameterKeyList = new string[] { "0900", "1401" };
		var recordKey = string.Empty;
		var arrayIndex = 0;

		// Any number other than 1 that passes the check above, including 0 or negatives, is
		// treated as node 2.
		if (number == 1)
		{
			recordKey = RecordText.StartBrief1.ToString();
		}
		else
		{
			arrayIndex = 1;
			recordKey = RecordText.StartBrief2.ToString();
		}
		
		// Requires the start time to exist; without it, the once-only key is not written, so a
		// later call can still log.
		if (
			PersistentStorage.Exists(recordKey) && 
			PersistentStorage.SetStringIfNotExist("StoryNodeBrief_" + number.ToString(), "true" )
		)
		{	
			var parameters = generateDefaultParameters();

			var deltaSecond = calculateDeltaTime(recordKey);
			parameters.Add("TimePassed", deltaSecond.ToString("0.00"));

			AnalyticsEventUtility.logEventWithParameters(
					"Funnel_0" + parameterKeyList[arrayIndex] + "_StoryNodeBrief" + number.ToString(),
					parameters);
		}
	}

	/// <summary>
	/// Same pattern as StoryNodeBrief, using the Debrief start times and codes 1400 and 2500.
	/// </summary>
	public void StoryNodeDebrief(int number = 1)
	{
		if (number > 2) return;

		var arrayIndex = 0;
		var recordKey = string.Empty;
		var parameterKeyList = new string[]{
			"1400", "2500"
		};

		if (number == 1)
		{
			recordKey = RecordText.Debrief1.ToString();
		}
		else
		{
			arrayIndex = 1;
			recordKey = RecordText.Debrief2.ToString();
		}

		if (
			PersistentStorage.Exists(recordKey.ToString()) && 
			PersistentStorage.SetStringIfNotExist("StoryNodeDebrief_" + number.ToString(), "true" )
		)
		{	
			var parameters = generateDefaultParameters();

			var deltaSecond = calculateDeltaTime(recordKey);
			parameters.Add("TimePassed", deltaSecond.ToString("0.00"));

			AnalyticsEventUtility.logEventWithParameters(
					"Funnel_0" + parameterKeyList[arrayIndex] + "_StoryNodeDebrief" + number.ToString(),
					parameters);
		}
	}

	/// <summary>
	/// Logs the first booster unlock once, timed from the Booster1 start time stored through
	/// RecordStartTime.
	/// </summary>
	public void BoosterUnlock()
	{
		if (
			PersistentStorage.Exists(RecordText.Booster1.ToString()) &&
			PersistentStorage.SetStringIfNotExist("Booster1Shown", "true")
		)
		{
			var parameters = generateDefaultParameters();

			var deltaSecond = calculateDeltaTime(RecordText.Booster1.ToString());
			parameters.Add("TimePassed", deltaSecond.ToString("0.00"));

			AnalyticsEventUtility.logEventWithParameters(
					"Funnel_01903_BoosterUnlocked1",
					parameters);
		}
	}

	/// <summary>
	/// Logs the first opening of a gate dialog, with no timing.
	/// </summary>
	public void GateDialog()
	{
		if (PersistentStorage.SetStringIfNotExist("FirstGateNodeOpen", "true"))
		{
			AnalyticsEventUtility.logEventWithParameters(
					"Funnel_02501_GateDialog",
					generateDefaultParameters());
		}
	}

	/// <summary>
	/// Logs only the first gate button click after the GateNode1 start time is stored, recording
	/// the button name and the elapsed seconds.
	/// </summary>
	public void GateButton(string buttonName)
	{
		if (PersistentStorage.Exists(RecordText.GateNode1.ToString()) &&
			PersistentStorage.SetStringIfNotExist("GateNode_1_ButtonIsClicked", "true"))
		{
			var parameters = generateDefaultParameters();

			var deltaSecond = calculateDeltaTime(RecordText.GateNode1.ToString());
			parameters.Add("Button", buttonName);
			parameters.Add("TimePassed", deltaSecond.ToString("0.00"));

			AnalyticsEventUtility.logEventWithParameters(
					"Funnel_02502_GateButton",
					parameters);
		}
	}

	// ----

	public void LogBuyGoldEvent(string productId, float usdPrice)
	{
		// The product id is not added, so the BuyGold event carries only the default fields.
		var parameters = generateDefaultParameters();

		AnalyticsEventUtility.logEventWithParameters("BuyGold", parameters);
		// The price is also passed as a string in USD to the AdX logger and as a number to the
		// Facebook purchase logger.
		AdXUtillity.logEventBuyInApp("Sale", usdPrice.ToString(), "USD");
		FacebookEventLoggerManager.logger.LogPurchase(usdPrice);
	}

	/// <summary>
	/// Always logs 320_SupportFriends; the AutoSpawn field is added only when one of the once-only
	/// gates below passes.
	/// </summary>
	public void SupportFriends(int levelNumber, Dictionary<string, int> sentItems, bool closeWithoutSupport = true, bool allChecked = false)
	{
		var checkLevelNumString = "SupportFriendsAtLevel" + levelNumber.ToString();
		// The day key changes with the stored last support time, giving one automatic-support gate
		// per distinct value.
		var checkDayString = "AutoSupportFriends" + UserInfoManager.UserInfo.lastSupportTime;

		var itemName = new[]{
			"HeartsCount",
			"MovesCount",
			"InvitesCount",
			"TimesCount"
		};

		var parameters = generateDefaultParameters();

		// When support was sent, sentItems must contain all four item keys, or the indexer throws.
		if (closeWithoutSupport == false)
		{
			for (var ctr = 0; ctr < itemName.Length; ctr++)
			{
				parameters.Add(itemName[ctr], sentItems[itemName[ctr]].ToString());
			}
		}

		parameters.Add("CloseWithoutSupport", closeWithoutSupport.ToString());
		parameters.Add("AllCheck", allChecked.ToString());

		/*
		 * NOTE: 	- For first time of the day, with levelNumber = -1
		 * 			- Rest, check per each level
		 */ 
		if (levelNumber == -1 && PersistentStorage.SetStringIfNotExist(checkDayString, "true"))
		{
			// The first automatic display for a given day value drops AllCheck and marks AutoSpawn
			// true.
			parameters.Add("AutoSpawn", "true");
			parameters.Remove("AllCheck");
		}
		else if (PersistentStorage.SetStringIfNotExist(checkLevelNumString, "true"))
		{
			// The first event per level, including level -1 once its day gate is used up, marks
			// AutoSpawn false; later ones carry no AutoSpawn field.
			parameters.Add("AutoSpawn", "false");
		}

		AnalyticsEventUtility.logEventWithParameters("320_SupportFriends", parameters);
	}
	
	/// <summary>
	/// Logs every level start, a first-play event once per level, and a retry event when
	/// setDataForReplay marked the play as a replay; it then stores the level number for the result
	/// events.
	/// </summary>
	public void PlayLevel(int levelNumber, int highestScore = 0, int highestStar = 0)
	{
		if (isUserInWeeklyEvent()) return;

		bool first = PersistentStorage.SetStringIfNotExist("001_PlayLevel_" + levelNumber.ToString(), "true");
		var parameters = generateDefaultParameters();

		parameters.Add("LevelNumber", levelNumber.ToString());
		// The first-play event is sent before IsFirstTime is added to the parameters.
		if (first)
		{
			AnalyticsEventUtility.logEventWithParameters(
				"104_LevelPlayFirst",
				parameters
			);
		}

		parameters.Add("IsFirstTime", first.ToString());
		AnalyticsEventUtility.logEventWithParameters(
				"001_PlayLevel",
				parameters
			);

		// Reports the higher of the passed and stored best values; for example, highestScore 500
		// and previousScore 800 report LastScore 800.
		if (isReplay)
		{
			if (highestScore >= previousScore)
			{
				highestScore = highestScore;
			}
			else
			{
				highestScore = previousScore;
			}

			if (highestStar >= previousStar)
			{
				highestStar = highestStar;
			}
			else
			{
				highestStar = previousStar;
			}

			parameters.Remove("IsFirstTime");
			parameters.Add("LastScore", highestScore.ToString());
			parameters.Add("LastStar", highestStar.ToString());
			parameters.Add("LastPercentComplete", previousMpc.ToString("0.00"));

			AnalyticsEventUtility.logEventWithParameters("002_RetryLevel", parameters);
			isReplay = false;
		}

		// LevelSuccess and LevelFail report this number, so PlayLevel must run before them for the
		// same attempt.
		lastStartedLevelPlay = levelNumber;
	}

	/// <summary>
	/// Reports a win for the level last started by PlayLevel; constraint type comes from the
	/// current level data.
	/// </summary>
	public void LevelSuccess(int score, int star, float constraintUsed, int goldUsed = 0)
	{
		if (isUserInWeeklyEvent()) return;

		var constraintType = Main.inst.currentLevelData.constraint.ToString();

		// The once-only key is per level, so 105_LevelSuccessFirst fires on the first win of each
		// level.
		bool first = PersistentStorage.SetStringIfNotExist("105_LevelSuccessFirst_" + lastStartedLevelPlay.ToString(), "true");

		var parameters = generateDefaultParameters();

		parameters.Add("LevelNumber", lastStartedLevelPlay.ToString());
		parameters.Add("Score", score.ToString());
		parameters.Add("Star", star.ToString());
		parameters.Add("ConstraintType", constraintType);
		parameters.Add("ConstraintUsed", constraintUsed.ToString("0.00"));
		parameters.Add("GoldUsed", goldUsed.ToString());

		// 103_LevelPlayed is logged before the success events.
		LevelResult(lastStartedLevelPlay, true);

		if (first)
		{
			AnalyticsEventUtility.logEventWithParameters(
				"105_LevelSuccessFirst",
				parameters);
		}

		AnalyticsEventUtility.logEventWithParameters(
			"101_LevelSuccess",
			parameters
		);
	}

	/// <summary>
	/// Reports a loss for the last started level; giving up also logs 106_QuitLevel before
	/// 102_LevelFailed.
	/// </summary>
	public void LevelFail(float mpc, int score, float constriantUsed, int goldUsed, bool giveUp = false)
	{
		if (isUserInWeeklyEvent()) return;

		var constraintType = Main.inst.currentLevelData.constraint.ToString();

		var parameters = generateDefaultParameters();

		parameters.Add("LevelNumber", lastStartedLevelPlay.ToString());
		parameters.Add("Score", score.ToString());
		parameters.Add("MPC", mpc.ToString("0.00"));
		parameters.Add("ConstraintType", constraintType);
		parameters.Add("ConstraintUsed", constriantUsed.ToString("0.00"));
		parameters.Add("GoldUsed", goldUsed.ToString());

		// The generic played event is logged before the quit and failed events.
		LevelResult(lastStartedLevelPlay, false);

		if (giveUp)
		{
			AnalyticsEventUtility.logEventWithParameters(
				"106_QuitLevel",
				parameters
			);
		}

		AnalyticsEventUtility.logEventWithParameters(
			"102_LevelFailed",
			parameters
		);
	}

	/// <summary>
	/// Shared by LevelSuccess and LevelFail; the weekly-event check repeats theirs, so it also
	/// stays silent when called directly in the event.
	/// </summary>
	public void LevelResult(int levelNumber, bool succses = false)
	{
		if (isUserInWeeklyEvent()) return;

		var result = succses ? "Success" : "Failure";
		var parameters = generateDefaultParameters();

		parameters.Add("LevelNumber", levelNumber.ToString());
		parameters.Add("Result", result);

		AnalyticsEventUtility.logEventWithParameters("103_LevelPlayed", parameters);
	}

	/// <summary>
	/// The perma shop event carries no FromScreen; only the gold shop records where it was opened
	/// from.
	/// </summary>
	public void ViewShop(string fromScreen, bool isPermaShop = false)
	{
		var parameters = generateDefaultParameters();

		if (isPermaShop)
		{
			AnalyticsEventUtility.logEventWithParameters("201_ViewPermaShop", parameters);
		}
		else
		{
			parameters.Add("FromScreen", fromScreen.ToString());
			AnalyticsEventUtility.logEventWithParameters("202_ViewGoldShop", parameters);
		}
	}

	/// <summary>
	/// Values not listed fall to default and log nothing.
	/// </summary>
	public void MailBoxActivity(MailAction mailAction)
	{
		var parameters = generateDefaultParameters();

		switch (mailAction)
		{
			case MailAction.ViewMessage:
				AnalyticsEventUtility.logEventWithParameters("301_ViewMessages", parameters);
				break;
			case MailAction.AcceptAllMessage:
				AnalyticsEventUtility.logEventWithParameters("302_AcceptMessageAll", parameters);
				break;
			case MailAction.AccpetSomeMessage:
				AnalyticsEventUtility.logEventWithParameters("303_AcceptMessageSome", parameters);
				break;
			case MailAction.RequestHeart:
				AnalyticsEventUtility.logEventWithParameters("304_RequestHeart", parameters);
				break;
			case MailAction.SendMove:
				AnalyticsEventUtility.logEventWithParameters("305_SendMove", parameters);
				break;
			case MailAction.SendHeart:
				AnalyticsEventUtility.logEventWithParameters("306_SendHeart", parameters);
				break;
			case MailAction.RequestPassport:
				AnalyticsEventUtility.logEventWithParameters("310_RequestPassport", parameters);
				break;
			case MailAction.SendPassport:
				AnalyticsEventUtility.logEventWithParameters("311_SendPassport", parameters);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// The first heart-out ever logs 004_HeartOutFirst; every later one logs 005_HeartOut.
	/// </summary>
	public void HeartOut(int levelNumber)
	{
		var parameters = generateDefaultParameters();

		parameters.Add("LevelNumber", levelNumber.ToString());

		if (PersistentStorage.SetStringIfNotExist("HeartOutFirst", "true"))
		{
			AnalyticsEventUtility.logEventWithParameters("004_HeartOutFirst", parameters);
		}
		else
		{
			AnalyticsEventUtility.logEventWithParameters("005_HeartOut", parameters);
		}
	}

	/// <summary>
	/// Selected logs the choice to refill and false logs the refill received; both carry screen and
	/// level.
	/// </summary>
	public void RefillHeartAction(FromScreen fromScreen, int levelNumber, bool selected = true)
	{
		var parameters = generateDefaultParameters();

		parameters.Add("FromScreen", fromScreen.ToString());
		parameters.Add("LevelNumber", levelNumber.ToString());

		if (selected)
		{
			AnalyticsEventUtility.logEventWithParameters("210_SelectRefillHeart", parameters);
		}
		else
		{
			AnalyticsEventUtility.logEventWithParameters("211_GetRefillHeart", parameters);
		}
	}

	/// <summary>
	/// Only the selection event records the screen; the received event has the level alone.
	/// </summary>
	public void AddMovesAction(FromScreen fromScreen, int levelNumber, bool selected = true)
	{
		if (isUserInWeeklyEvent()) return;

		var parameters = generateDefaultParameters();

		parameters.Add("LevelNumber", levelNumber.ToString());

		if (selected)
		{
			parameters.Add("FromScreen", fromScreen.ToString());
			AnalyticsEventUtility.logEventWithParameters("212_SelectAddMove", parameters);
		}
		else
		{
			AnalyticsEventUtility.logEventWithParameters("213_GetAddMove", parameters);
		}
	}

	/// <summary>
	/// Time left is sent as total seconds with two decimals, for example 90 seconds becomes
	/// "90.00".
	/// </summary>
	public void PassportAction(int levelNumber, TimeSpan timeLeft, bool selected = true)
	{
		var parameters = generateDefaultParameters();

		parameters.Add("LevelNumber", levelNumber.ToString());
		parameters.Add("TimeLeft", timeLeft.TotalSeconds.ToString("0.00"));

		if (selected)
		{
			AnalyticsEventUtility.logEventWithParameters("215_SelectPassport", parameters);
		}
		else
		{
			AnalyticsEventUtility.logEventWithParameters("216_GetPassport", parameters);
		}
	}

	/// <summary>
	/// A switch with no default, so any other value logs nothing.
	/// </summary>
	public void UserSupportAction(SupportAction action)
	{
		var parameters = generateDefaultParameters();

		switch (action)
		{
			case SupportAction.RequestHeart:
				AnalyticsEventUtility.logEventWithParameters("304_RequestHeart", parameters);
				break;
			case SupportAction.SendMove:
				AnalyticsEventUtility.logEventWithParameters("305_SendMove", parameters);
				break;
			case SupportAction.SendHeart:
				AnalyticsEventUtility.logEventWithParameters("306_SendHeart", parameters);
				break;
		}
	}

	/// <summary>
	/// Selected logs the item choice and false the item received, each with the item id and level;
	/// skipped during the weekly event.
	/// </summary>
	public void BoosterItemInGamePurchase(int levelNumber, string productId, bool selected = true)
	{
		if (isUserInWeeklyEvent()) return;

		var parameters = generateDefaultParameters();

		parameters.Add("ItemID", productId);
		parameters.Add("LevelNumber", levelNumber.ToString());

		if (selected)
		{
			AnalyticsEventUtility.logEventWithParameters("255_SelectItem", parameters);
		}
		else
		{
			AnalyticsEventUtility.logEventWithParameters("256_GetItem", parameters);
		}
	}

	/// <summary>
	/// Selection logs only the pack event; a completed purchase logs the pack event, a first-ever
	/// gold event once, then 203_GetGold.
	/// </summary>
	public void GoldPurchase(PurchaseItemData productData, string fromScreen, bool selected = true)
	{
		if (selected)
		{
			GoldPackPurchase(productData.Id, productData.QuantityAdjusted.ToString(), true);
		}
		else
		{
			GoldPackPurchase(productData.Id, productData.QuantityAdjusted.ToString(), false);

			var parameters = generateDefaultParameters();
			parameters.Add("ProductID", productData.Id);
			parameters.Add("FromScreen", fromScreen);
			parameters.Add("GoldAmount", productData.QuantityAdjusted.ToString());

			if (PersistentStorage.SetStringIfNotExist("GetGoldFirstTime", "true"))
			{
				AnalyticsEventUtility.logEventWithParameters(
						"206_FirstGoldPurchase",
						parameters
					);
			}

			AnalyticsEventUtility.logEventWithParameters("203_GetGold", parameters);
		}
	}

	/// <summary>
	/// The gold amount becomes part of the event name, for example "207_SelectGold_Pack_100" for an
	/// amount of 100.
	/// </summary>
	void GoldPackPurchase(string productId, string goldAmount, bool selected = true)
	{
		var parameters = generateDefaultParameters();
		parameters.Add("ProductID", productId);

		if (selected)
		{
			AnalyticsEventUtility.logEventWithParameters("207_SelectGold_Pack_" + goldAmount, parameters);
		}
		else
		{
			AnalyticsEventUtility.logEventWithParameters("208_GetGold_Pack_" + goldAmount, parameters);
		}
	}

	/// <summary>
	/// Login adds the screen and logs the first login separately from later ones; logout logs with
	/// the default fields only.
	/// </summary>
	public void FacebookActivity(FromScreen fromScreen, bool logIn = false)
	{
		var parameters = generateDefaultParameters();

		if (logIn)
		{
			parameters.Add("FromScreen", fromScreen.ToString());

			if (PersistentStorage.SetStringIfNotExist("FirstLoginToFacebook", "true"))
			{
				AnalyticsEventUtility.logEventWithParameters("307_FBLoginFirst", parameters);
			}
			else
			{
				AnalyticsEventUtility.logEventWithParameters("308_FBLogin", parameters);
			}
		}
		else
		{
			AnalyticsEventUtility.logEventWithParameters("309_FBLogout", parameters);
		}
	}

	/// <summary>
	/// Logs every visit with the screen it came from; there is no once-only gate.
	/// </summary>
	public void VisitFacebook(FromScreen fromScreen)
	{
		var parameters = generateDefaultParameters();
		parameters.Add("FromScreen", fromScreen.ToString());

		AnalyticsEventUtility.logEventWithParameters("003_VisitFB", parameters);
	}

	/// <summary>
	/// Call before PlayLevel; these values are read by the retry event that PlayLevel logs.
	/// </summary>
	public void setDataForReplay(bool replay, float mpc, int score, int star)
	{
		isReplay = replay;
		previousMpc = mpc;
		previousScore = score;
		previousStar = star;
	}

	/// <summary>
	/// Only the first call per member stores a time, so repeated calls keep the original start.
	/// </summary>
	public void RecordStartTime(RecordText text)
	{
		PersistentStorage.SetStringIfNotExist(text.ToString(), DateTime.UtcNow.ToString());
	}

	/// <summary>
	/// Parses the stored UTC string and returns the seconds since then; callers check that the key
	/// exists first.
	/// </summary>
	float calculateDeltaTime(string recordText)
	{
		var startTime = DateTime.Parse(PersistentStorage.GetString(recordText));
		return (float)(DateTime.UtcNow - startTime).TotalSeconds;
	}

	public void setGoldSpentBeforeStartLevel(int amount)
	{
		goldSpentBeforeStartLevel = amount;
	}

	public int getGoldSpentBeforeStartLevel()
	{
		return goldSpentBeforeStartLevel;
	}

	/// <summary>
	/// Returns false when WeekendEventManager has no instance, so events still log.
	/// </summary>
	bool isUserInWeeklyEvent()
	{
		return WeekendEventManager.GetInstance() != null && WeekendEventManager.GetInstance().IsUserInEvent;
	}
}
