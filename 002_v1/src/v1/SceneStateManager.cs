/*
 * Tracks which game screen or popup is active, keeps a stack of visited states, and turns the
 * device back and menu keys into messages addressed to the screen that should react. A driver
 * calls Init once and then Update every frame. Update reads Unity key input and calls
 * PressBackButton or PressMenuButton, which switch on CurrentScene and add at most one MessageData
 * per destination to OutputMessageList. Receivers read their messages with
 * GetMessageDataListForThisDestination and remove them with ClearMessageDataFromDestination, and
 * any SetCurrentSceneState call empties the whole list. Callers report scene changes through
 * SetCurrentSceneState, which pushes onto the history stack, and SwitchToPreviousScene pops it;
 * the nested constant classes and the state-to-destination map give other names for the same event
 * codes and destination ids.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace v1
{
    /// <summary>
    /// Game scene state manager. No thread safe. (not yet coded)
    /// </summary>
    public static class SceneStateManager
    {
        /// <summary>
        /// Event codes carried in MessageData.EventType as plain ints. With implicit numbering Open
        /// is 0, Close 1, GotoScene 2, CloseApp 3 and Cancel 4, so reordering members changes the
        /// numbers receivers compare against. Default_GoBackPreviousScene shares Close's value, so
        /// the two cannot be told apart once cast.
        /// </summary>
        public enum SceneEvent
        {
            Open,
            Close,
            GotoScene,
            CloseApp,
            Cancel,
            // Names other callers give the back key's Close.
            Default_GoBackPreviousScene = Close,
        }

        /// <summary>
        /// Every screen and popup the manager can treat as current. Members number from 0 upward in
        /// declaration order, so SceneManager is 0 and is also the default value. A state reaches
        /// receivers boxed inside MessageData.Data, not as an int. Only some members have a case in
        /// PressMenuButton or PressBackButton; in the others the keys do nothing.
        /// </summary>
        public enum SceneStateType
        {
            SceneManager,
            WelcomeScene,
            OptionScene,
            LanguageScene,
            HowToPlayScene,
            LoginFailScene,
            AdventureScene,
            BriefingScene,
            InstructionScene,
            BeachShopScene,
            BoosterExplanationScene,
            MessageCenterScene,
            GamePlayScene,
            EngageGameBooster,
            AdvertisementScene,
            GetGoldScene,
            Idle,
            NoTicketScene,
            FailConfirmation,
            BoosterActive,
            WinPopupSummary,
            FailPopupSummary,
            CreditScene,
            BoosterUnlock,
            ComingSoon,
            AskPassport,
            ShareScene,
            RewardPopup,
            RateUsPopup,
            SendUsEmailPopup,
            ConnectToFacebookPopup,
            BoosterUnlockedPopup,
            VideoRewardPopup,
            GenericMessagePopup,
            BuyBoosterPackPopup,
            GooglePlayGamePopup,
            InviteRewardPopup,
            InvitePopup,
            DailyRewardPopup,
            DailyChallengePopup,
            DailyGatePopup,
            DailyProgressPopup,
            EventRewardPopup,
            SeasonalProgressPopup,
            WorldNavigationPopup,
            StarterPackPopup,
            StarterPackConfirmationPopup,
            UnlimitedHeartPopup,
            PrivacyPolicyPopup,
            Map,
            Store,
        }


        // Internal Fields
        public static List<MessageData> OutputMessageList
        {
            get;
            // Written only by Init, so it is null until Init runs, and readers such as
            // ClearMessageData depend on Init having been called first. It holds at most one
            // pending message per destination because AddMessageDataToOutputList skips duplicates.
            private set;
        }

        /// <summary>
        /// Both key handlers switch on this value. Init sets it to SceneManager; after that only
        /// SetCurrentSceneState and SwitchToPreviousScene change it.
        /// </summary>
        public static SceneStateType CurrentScene
        {
            get;
            private set;
        }

        /// <summary>
        /// Set by SetCurrentSceneState to the state being replaced, or directly by
        /// SetPreviousSceneState. SwitchToPreviousScene and ResetSceneState leave it as it is, so
        /// after a pop it can differ from the entry now under the top of the history stack.
        /// </summary>
        public static SceneStateType PreviousScene
        {
            get;
            private set;
        }

        /// <summary>
        /// While true, Update ignores all key input. The key handlers themselves do not check it,
        /// so direct calls still queue messages. Init sets it back to false on every call,
        /// including repeated ones.
        /// </summary>
        public static bool IsLoading
        {
            get;

            set;
        }
        /// <summary>
        /// Guards one-time setup in Init, and turns the key handlers and the message queries into
        /// no-ops before that. Nothing here sets it back to false, so later Init calls never
        /// rebuild the list or the history.
        /// </summary>
        private static bool _isInit = false;

        // Private Fields
        private static Stack<SceneStateType> _sceneStateHistory;

        #region Initialization

        /// <summary>
        /// Init this.
        /// </summary>
        public static void Init()
        {
            // Runs before the guard, so a repeated Init still clears a loading flag that a caller
            // left set.
            IsLoading = false;
            if (!_isInit)
            {
                OutputMessageList = new List<MessageData>();

                CurrentScene =  SceneStateType.SceneManager;
                PreviousScene = SceneStateType.SceneManager;

                // History of states, with the most recent on top. Entries are pushed only when
                // they differ from the top, so two neighbouring entries are never equal. Seeding
                // it with SceneManager leaves something beneath later pushes for
                // SwitchToPreviousScene and for the briefing back case.
                _sceneStateHistory = new Stack<SceneStateType>();
                _sceneStateHistory.Push(CurrentScene);

                // Set only after every field exists, so the guarded methods never see a half-built
                // state.
                _isInit = true;

                IsLoading = false;
            }
        }

        /// <summary>
        /// Delete any message in here.
        /// </summary>
        public static void ClearMessageData()
        {
            // Drops every pending message for every destination. Throws NullReferenceException if
            // Init has not run, because the list is created there.
            OutputMessageList.Clear();
        }

        /// <summary>
        /// Clears the message data from destination.
        /// </summary>
        /// <param name="messageDestination">Message destination.</param>
        public static void ClearMessageDataFromDestination(int messageDestination)
        {
            // Before Init the query below would return null, and this guard keeps foreach from
            // dereferencing it.
            if (_isInit)
            {
                // The query returns a new list built with ToList, so removing from
                // OutputMessageList inside the loop does not disturb the enumeration.
                List<MessageData> messageList = GetMessageDataListForThisDestination(messageDestination);

                foreach (MessageData item in messageList)
                {
                    OutputMessageList.Remove(item);
                }
            }
        }

        #endregion

        #region Scene State Methods )

        /// <summary>
        /// Set this scene state to current and move all the other states.
        /// </summary>
        /// <param name="state">State.</param>
        public static void SetCurrentSceneState(SceneStateType state)
        {
            // PreviousScene takes the old value even when state equals CurrentScene. For example,
            // setting WelcomeScene twice leaves both CurrentScene and PreviousScene at
            // WelcomeScene.
            PreviousScene = CurrentScene;
            CurrentScene = state;

            // The Count check is needed because Peek throws on an empty stack. The stack is empty
            // after ResetSceneState, or after SwitchToPreviousScene pops the last entry.
            if (_sceneStateHistory.Count > 0)
            {
                // Skipping a repeat keeps the stack free of adjacent duplicates. History
                // [SceneManager, WelcomeScene] stays as it is when WelcomeScene is set again, but
                // becomes [SceneManager, WelcomeScene, AdventureScene] when AdventureScene is set.
                if (_sceneStateHistory.Peek() != CurrentScene)
                {
                    _sceneStateHistory.Push(CurrentScene);
                }
            }
            else
            {
                _sceneStateHistory.Push(CurrentScene);
            }

            // Every queued message is discarded here, including those for other destinations.
            // Messages produced by a key press must therefore be read before the next scene
            // change, or they are gone.
            ClearMessageData();
        }

        /// <summary>
        /// Sets what you want to stay in the background.
        /// </summary>
        /// <param name="state">State.</param>
        public static void SetPreviousSceneState(SceneStateType state)
        {
            // Changes only PreviousScene; the history stack and CurrentScene are untouched. The
            // next SetCurrentSceneState overwrites this value with the scene it replaces.
            PreviousScene = state;
        }

        /// <summary>
        /// Resets the state scene, Doesn't Reset CurrentScene.
        /// </summary>
        public static void ResetSceneState()
        {
			// Empties the history, including the SceneManager seed from Init. CurrentScene and
			// PreviousScene keep their values, and the next SetCurrentSceneState pushes onto the
			// empty stack through its else branch.
			_sceneStateHistory.Clear();
        }

        /// <summary>
        /// Switches to previous SceneHistoryState.
        /// </summary>
        public static void SwitchToPreviousScene()
        {
            // Does nothing on an empty history.
            if (_sceneStateHistory.Count > 0)
            {
                // Discards the top, which normally equals CurrentScene. With history
                // [SceneManager, WelcomeScene, AdventureScene], the pop leaves WelcomeScene on top
                // and CurrentScene becomes WelcomeScene.
                _sceneStateHistory.Pop();

                // If the popped entry was the only one, the stack is left empty and CurrentScene
                // keeps its old value. Unlike SetCurrentSceneState, this method updates neither
                // PreviousScene nor the message list.
                if (_sceneStateHistory.Count > 0)
                {
                    CurrentScene = _sceneStateHistory.Peek();
                }
            }
        }

        /// <summary>
        /// Gets the message data list by destination.
        /// </summary>
        /// <returns>The message data list for this destination.</returns>
        /// <param name="messageDestination">Message destination.</param>
        public static List<MessageData> GetMessageDataListForThisDestination(int messageDestination)
        {
            if (_isInit)
            {
                // Matches on MessageData.To only and returns a fresh list, so callers may change
                // the result without touching OutputMessageList. Messages stay queued until they
                // are cleared. An empty list means nothing is addressed to that destination.
                return OutputMessageList.Where(m => m.To == messageDestination).ToList();
            }
            // Returns null before Init, not an empty list, so callers other than
            // ClearMessageDataFromDestination have to handle that case.
            return null;
        }

        #endregion

        #region Called in the Driver/Engine

        /// <summary>
        /// Pressing the tv menu button. This can be called from the driver.
        /// </summary>
        public static void PressMenuButton()
        {
            // The menu key only queues messages and never changes CurrentScene itself, so the
            // receiving screen has to call SetCurrentSceneState when it acts.
            if (_isInit)
            {
                // WelcomeScene, AdventureScene and GamePlayScene send Open with OptionScene to
                // their destination. BriefingScene sends Open with InstructionScene, and
                // BoosterActive sends Cancel. Every other listed state sends Close carrying its
                // own state. A state without a case, such as Map or Store, falls to default and
                // queues nothing.
                switch (CurrentScene)
                {
                    case SceneStateType.WelcomeScene:
                        AddMessageDataToOutputList(MessageDefinition.WELCOME_SCENE, SceneEvent.Open, SceneStateType.OptionScene);
                        break;
                    case SceneStateType.OptionScene:
                        AddMessageDataToOutputList(MessageDefinition.OPTION_POPUP, SceneEvent.Close, SceneStateType.OptionScene);
                        break;
                    case SceneStateType.LanguageScene:
                        AddMessageDataToOutputList(MessageDefinition.LANGUAGE_POPUP, SceneEvent.Close, SceneStateType.LanguageScene);
                        break;
                    case SceneStateType.HowToPlayScene:
                        AddMessageDataToOutputList(MessageDefinition.HOWTOPLAY_POPUP, SceneEvent.Close, SceneStateType.HowToPlayScene);
                        break;
                    case SceneStateType.LoginFailScene:
                        AddMessageDataToOutputList(MessageDefinition.ERROR_POPUP, SceneEvent.Close, SceneStateType.LoginFailScene);
                        break;
                    case SceneStateType.AdventureScene:
                        AddMessageDataToOutputList(MessageDefinition.LEVELSELECT_MANAGER, SceneEvent.Open, SceneStateType.OptionScene);
                        break;
                    case SceneStateType.BriefingScene:
                        AddMessageDataToOutputList(MessageDefinition.BRIEF_POPUP, SceneEvent.Open, SceneStateType.InstructionScene);
                        break;
                    case SceneStateType.InstructionScene:
                        AddMessageDataToOutputList(MessageDefinition.INFO_POPUP, SceneEvent.Close, SceneStateType.InstructionScene);
                        break;
                    case SceneStateType.BeachShopScene:
                        AddMessageDataToOutputList(MessageDefinition.SHOP_POPUP, SceneEvent.Close, SceneStateType.BeachShopScene);
                        break;
                    case SceneStateType.BoosterExplanationScene:
                        AddMessageDataToOutputList(MessageDefinition.CONFIRMBUYCHARM_POPUP, SceneEvent.Close, SceneStateType.BoosterExplanationScene);
                        break;
                    case SceneStateType.MessageCenterScene:
                        AddMessageDataToOutputList(MessageDefinition.MAIL_POPUP, SceneEvent.Close, SceneStateType.MessageCenterScene);
                        break;
                    case SceneStateType.NoTicketScene:
                        AddMessageDataToOutputList(MessageDefinition.NOTICKET_POPUP, SceneEvent.Close, SceneStateType.NoTicketScene);
                        break;
                    case SceneStateType.GetGoldScene:
                        AddMessageDataToOutputList(MessageDefinition.GETGOLD_POPUP, SceneEvent.Close, SceneStateType.GetGoldScene);
                        break;
                    case SceneStateType.GamePlayScene:
                        AddMessageDataToOutputList(MessageDefinition.GAMESCENE_MANAGER, SceneEvent.Open, SceneStateType.OptionScene);
                        break;
                    case SceneStateType.BoosterActive:
                        // The only Cancel event in this switch; its payload is BoosterActive
                        // itself.
                        AddMessageDataToOutputList(MessageDefinition.BOOSTER_MANAGER, SceneEvent.Cancel, SceneStateType.BoosterActive);
                        break;
                    case SceneStateType.ComingSoon:
                        AddMessageDataToOutputList(MessageDefinition.COMINGSOON_POPUP, SceneEvent.Close, SceneStateType.ComingSoon);
                        break;
                    case SceneStateType.GenericMessagePopup:
                        AddMessageDataToOutputList(MessageDefinition.GENERIC_MESSAGE_POPUP, SceneEvent.Close, SceneStateType.GenericMessagePopup);
                        break;
                    case SceneStateType.StarterPackPopup:
                        AddMessageDataToOutputList(MessageDefinition.STARTER_PACK_POPUP, SceneEvent.Close, SceneStateType.StarterPackPopup);
                        break;
                    case SceneStateType.StarterPackConfirmationPopup:
                        AddMessageDataToOutputList(MessageDefinition.STARTER_PACK_CONFIRMATION_POPUP, SceneEvent.Close, SceneStateType.StarterPackConfirmationPopup);
                        break;
					case SceneStateType.UnlimitedHeartPopup:
                        AddMessageDataToOutputList(MessageDefinition.UNLIMITED_HEART_POPUP, SceneEvent.Close, SceneStateType.UnlimitedHeartPopup);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Pressing the tv back button. This can be called from the driver.
        /// </summary>
        public static void PressBackButton()
        {
            // Like the menu key, this only queues messages, and only after Init. A queued message
            // stays in OutputMessageList until its receiver clears it or a scene change clears the
            // whole list.
            if (_isInit)
            {
                // Most popup states send Close carrying their own state. WelcomeScene sends
                // CloseApp. AdventureScene and CreditScene send GotoScene with WelcomeScene, and
                // AdvertisementScene sends GotoScene with AdventureScene. GamePlayScene opens
                // OptionScene just as the menu key does. BoosterActive cancels, BoosterUnlock
                // closes with GamePlayScene as payload, and BriefingScene looks one level down the
                // history. States such as PrivacyPolicyPopup, Map or Store queue nothing.
                switch (CurrentScene)
                {
                    case SceneStateType.WelcomeScene:
                        AddMessageDataToOutputList(MessageDefinition.WELCOME_SCENE, SceneEvent.CloseApp, SceneStateType.WelcomeScene);
                        break;
                    case SceneStateType.OptionScene:
                        AddMessageDataToOutputList(MessageDefinition.OPTION_POPUP, SceneEvent.Close, SceneStateType.OptionScene);
                        break;
                    case SceneStateType.LanguageScene:
                        AddMessageDataToOutputList(MessageDefinition.LANGUAGE_POPUP, SceneEvent.Close, SceneStateType.LanguageScene);
                        break;
                    case SceneStateType.HowToPlayScene:
                        AddMessageDataToOutputList(MessageDefinition.HOWTOPLAY_POPUP, SceneEvent.Close, SceneStateType.HowToPlayScene);
                        break;
                    case SceneStateType.LoginFailScene:
                        AddMessageDataToOutputList(MessageDefinition.ERROR_POPUP, SceneEvent.Close, SceneStateType.LoginFailScene);
                        break;
                    case SceneStateType.AdventureScene:
                        AddMessageDataToOutputList(MessageDefinition.LEVELSELECT_MANAGER, SceneEvent.GotoScene, SceneStateType.WelcomeScene);
                        break;
                    case SceneStateType.BriefingScene:
                        {
                            // fix a bug where the game does not switch back to adventure instantly
                            // since the game is only close, next time the gamescene will be closed when playing 
                            SceneStateType current = _sceneStateHistory.Pop();
                            // Reading the second entry needs at least two states in the history,
                            // because Stack.Pop throws InvalidOperationException on an empty
                            // stack. Since neighbouring entries always differ, previous is a
                            // different state from the top.
                            SceneStateType previous = _sceneStateHistory.Pop();

                            // reset
                            _sceneStateHistory.Push(previous);
                            // Pushing back in reverse order restores the history exactly, so the
                            // net effect is a two-deep peek that changes nothing.
                            _sceneStateHistory.Push(current);

                            // With history [..., GamePlayScene, OptionScene, BriefingScene],
                            // previous is OptionScene and GotoScene with AdventureScene is queued.
                            // With [SceneManager, AdventureScene, BriefingScene], previous is
                            // AdventureScene and the briefing popup just closes.
                            if (previous == SceneStateType.OptionScene ||
                                previous == SceneStateType.FailConfirmation)
                            {
                                AddMessageDataToOutputList(MessageDefinition.BRIEF_POPUP, SceneEvent.GotoScene, SceneStateType.AdventureScene);
                            }
                            else
                            {
                                AddMessageDataToOutputList(MessageDefinition.BRIEF_POPUP, SceneEvent.Close, SceneStateType.BriefingScene);
                            }

						break;
                        }
                    case SceneStateType.InstructionScene:
                        AddMessageDataToOutputList(MessageDefinition.INFO_POPUP, SceneEvent.Close, SceneStateType.InstructionScene);
                        break;
                    case SceneStateType.BeachShopScene:
                        AddMessageDataToOutputList(MessageDefinition.SHOP_POPUP, SceneEvent.Close, SceneStateType.BeachShopScene);
                        break;
                    case SceneStateType.BoosterExplanationScene:
                        AddMessageDataToOutputList(MessageDefinition.CONFIRMBUYCHARM_POPUP, SceneEvent.Close, SceneStateType.BoosterExplanationScene);
                        break;
                    case SceneStateType.MessageCenterScene:
                        AddMessageDataToOutputList(MessageDefinition.MAIL_POPUP, SceneEvent.Close, SceneStateType.MessageCenterScene);
                        break;
                    case SceneStateType.NoTicketScene:
                        AddMessageDataToOutputList(MessageDefinition.NOTICKET_POPUP, SceneEvent.Close, SceneStateType.NoTicketScene);
                        break;
                    case SceneStateType.GetGoldScene:
                        AddMessageDataToOutputList(MessageDefinition.GETGOLD_POPUP, SceneEvent.Close, SceneStateType.GetGoldScene);
                        break;
                    case SceneStateType.GamePlayScene:
                        AddMessageDataToOutputList(MessageDefinition.GAMESCENE_MANAGER, SceneEvent.Open, SceneStateType.OptionScene);
                        break;
                    case SceneStateType.BoosterActive:
                        AddMessageDataToOutputList(MessageDefinition.BOOSTER_MANAGER, SceneEvent.Cancel, SceneStateType.BoosterActive);
                        break;
                    case SceneStateType.AdvertisementScene:
                        // Addressed to the scene manager id rather than to a popup, with
                        // AdventureScene as the scene to go to.
                        AddMessageDataToOutputList(MessageDefinition.SCENE_MANAGER, SceneEvent.GotoScene, SceneStateType.AdventureScene);
                        break;
                    case SceneStateType.CreditScene:
                        AddMessageDataToOutputList(MessageDefinition.CREDIT_POPUP, SceneEvent.GotoScene, SceneStateType.WelcomeScene);
                        break;
                    case SceneStateType.BoosterUnlock:
                        // Unlike the other Close cases, the payload here is GamePlayScene instead
                        // of the popup's own state.
                        AddMessageDataToOutputList(MessageDefinition.UNLOCK_BOOSTER_POPUP, SceneEvent.Close, SceneStateType.GamePlayScene);
                        break;
                    case SceneStateType.ComingSoon:
                        AddMessageDataToOutputList(MessageDefinition.COMINGSOON_POPUP, SceneEvent.Close, SceneStateType.ComingSoon);
                        break;
                    case SceneStateType.FailPopupSummary:
                        AddMessageDataToOutputList(MessageDefinition.FAILSUMMARY_POPUP, SceneEvent.Close, SceneStateType.FailPopupSummary);
                        break;
                    case SceneStateType.WinPopupSummary:
                        AddMessageDataToOutputList(MessageDefinition.WINSUMMARY_POPUP, SceneEvent.Close, SceneStateType.WinPopupSummary);
                        break;
                    case SceneStateType.FailConfirmation:
                        AddMessageDataToOutputList(MessageDefinition.FAILCONFIRMATION_POPUP, SceneEvent.Close, SceneStateType.FailConfirmation);
                        break;
                    case SceneStateType.RewardPopup:
                        AddMessageDataToOutputList(MessageDefinition.REWARD_POPUP, SceneEvent.Close, SceneStateType.RewardPopup);
                        break;
                    case SceneStateType.RateUsPopup:
                        AddMessageDataToOutputList(MessageDefinition.RATEUS_POPUP, SceneEvent.Close, SceneStateType.RateUsPopup);
                        break;
                    case SceneStateType.SendUsEmailPopup:
                        AddMessageDataToOutputList(MessageDefinition.SENDUSEMAIL_POPUP, SceneEvent.Close, SceneStateType.SendUsEmailPopup);
                        break;
                    case SceneStateType.ConnectToFacebookPopup:
                        AddMessageDataToOutputList(MessageDefinition.CONNECTTOFACEBOOK_POPUP, SceneEvent.Close, SceneStateType.ConnectToFacebookPopup);
                        break;
                    case SceneStateType.BoosterUnlockedPopup:
                        AddMessageDataToOutputList(MessageDefinition.BOOSTERUNLOCKED_POPUP, SceneEvent.Close, SceneStateType.BoosterUnlockedPopup);
                        break;
                    case SceneStateType.VideoRewardPopup:
                        AddMessageDataToOutputList(MessageDefinition.VIDEOREWARD_POPUP, SceneEvent.Close, SceneStateType.VideoRewardPopup);
                        break;
                    case SceneStateType.AskPassport:
                        AddMessageDataToOutputList(MessageDefinition.ASKPASSPORT_POPUP, SceneEvent.Close, SceneStateType.AskPassport);
                        break;
                    case SceneStateType.ShareScene:
                        AddMessageDataToOutputList(MessageDefinition.SHAREEVENT_POPUP, SceneEvent.Close, SceneStateType.ShareScene);
                        break;
                    case SceneStateType.GenericMessagePopup:
                        AddMessageDataToOutputList(MessageDefinition.GENERIC_MESSAGE_POPUP, SceneEvent.Close, SceneStateType.GenericMessagePopup);
                        break;
                    case SceneStateType.BuyBoosterPackPopup:
                        AddMessageDataToOutputList(MessageDefinition.BUY_BOOSTERPACK_POPUP, SceneEvent.Close, SceneStateType.BuyBoosterPackPopup);
                        break;
                    case SceneStateType.GooglePlayGamePopup:
                        AddMessageDataToOutputList(MessageDefinition.GOOGLE_GAME_PLAY_POPUP, SceneEvent.Close, SceneStateType.GooglePlayGamePopup);
                        break;
                    case SceneStateType.InviteRewardPopup:
                        AddMessageDataToOutputList(MessageDefinition.INVITEREWARD_POPUP, SceneEvent.Close, SceneStateType.InviteRewardPopup);
                        break;
                    case SceneStateType.InvitePopup:
                        AddMessageDataToOutputList(MessageDefinition.INVITE_POPUP, SceneEvent.Close, SceneStateType.InvitePopup);
                        break;
                    case SceneStateType.DailyRewardPopup:
                        AddMessageDataToOutputList(MessageDefinition.DAILY_REWARD_POPUP, SceneEvent.Close, SceneStateType.DailyRewardPopup);
                        break;
                    case SceneStateType.DailyChallengePopup:
                        AddMessageDataToOutputList(MessageDefinition.DAILY_CHALLENGE_POPUP, SceneEvent.Close, SceneStateType.DailyChallengePopup);
                        break;
                    case SceneStateType.DailyGatePopup:
                        AddMessageDataToOutputList(MessageDefinition.DAILY_GATE_POPUP, SceneEvent.Close, SceneStateType.DailyGatePopup);
                        break;
                    case SceneStateType.DailyProgressPopup:
                        AddMessageDataToOutputList(MessageDefinition.DAILY_PROGRESS_POPUP, SceneEvent.Close, SceneStateType.DailyProgressPopup);
                        break;
                    case SceneStateType.EventRewardPopup:
                        AddMessageDataToOutputList(MessageDefinition.EVENT_REWARD_POPUP, SceneEvent.Close, SceneStateType.EventRewardPopup);
                        break;
                    case SceneStateType.SeasonalProgressPopup:
                        AddMessageDataToOutputList(MessageDefinition.SEASONAL_PROGRESS_POPUP, SceneEvent.Close, SceneStateType.SeasonalProgressPopup);
                        break;
                    case SceneStateType.WorldNavigationPopup:
                        AddMessageDataToOutputList(MessageDefinition.WORLD_NAVIGATION_POPUP, SceneEvent.Close, SceneStateType.WorldNavigationPopup);
                        break;
                    case SceneStateType.StarterPackPopup:
                        AddMessageDataToOutputList(MessageDefinition.STARTER_PACK_POPUP, SceneEvent.Close, SceneStateType.StarterPackPopup);
                        break;
                    case SceneStateType.StarterPackConfirmationPopup:
                        AddMessageDataToOutputList(MessageDefinition.STARTER_PACK_CONFIRMATION_POPUP, SceneEvent.Close, SceneStateType.StarterPackConfirmationPopup);
                        break;
					case SceneStateType.UnlimitedHeartPopup:
                        AddMessageDataToOutputList(MessageDefinition.UNLIMITED_HEART_POPUP, SceneEvent.Close, SceneStateType.UnlimitedHeartPopup);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Update this instance. This can be called from the driver.
        /// </summary>
        public static void Update()
        {
            // Key handling is skipped when the scene is Idle, before Init, or while IsLoading is
            // set. Input.GetKeyDown is true only in the frame the key goes down, so this must run
            // every frame to catch each press. On Android, Unity reports the hardware back key as
            // KeyCode.Escape.
            if (CurrentScene != SceneStateType.Idle && _isInit && !IsLoading)
            {
                // Because of the else-if, a frame with both keys down handles only the back key.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    PressBackButton();
                }
                else if (Input.GetKeyDown(KeyCode.Menu))
                {
                    PressMenuButton();
                }

                //NOTE: for testing only with Test Button (buttons 'a' and 's')
                if (Application.isEditor)
                {
                    if (Input.GetKeyDown(KeyCode.A))
                    {
                        PressMenuButton();
                    }
                    else if (Input.GetKeyDown(KeyCode.S))
                    {
                        PressBackButton();
                    }
                }
            }
        }

        /// <summary>
        /// Adds the message data to output list.
        /// </summary>
        /// <param name="destination">Destination.</param>
        /// <param name="eventType">Event type.</param>
        /// <param name="sceneState">Scene state.</param>
        private static void AddMessageDataToOutputList(int destination, SceneEvent eventType, SceneStateType sceneState)
        {
            // Allows at most one pending message per destination. While a message addressed to
            // destination is still queued, further calls are ignored, even with a different event
            // type or payload. For example, two back presses on OptionScene before the popup
            // clears its messages leave a single Close.
            if (OutputMessageList.FirstOrDefault(m => m.To == destination) == null)
            {
                MessageData messageData = new MessageData();
                // From identifies this manager. EventType is the enum cast to int, so Close goes
                // out as 1 and CloseApp as 3.
                messageData.From = MessageDefinition.SCENESTATE_MANAGER;
                messageData.To = destination;
                messageData.EventType = (int)eventType;

                // Data is a one-element list holding the SceneStateType boxed as object; a
                // receiver has to unbox Data[0] as SceneStateType to read it.
                List<object> data = new List<object>();
                data.Add(sceneState);
                messageData.Data = data;

                OutputMessageList.Add(messageData);
            }
        }

        #endregion

        #region Names other callers use

        // The back key's Close (SceneEvent.Close) as other popups name it.
        public const int CLICK = (int)SceneEvent.Close;

        /// <summary>
        /// Equals 1, the integer form of SceneEvent.Close, the same value as CLICK.
        /// </summary>
        public const int RefreshCampaignMapData = (int)SceneEvent.Close;

        public static class SceneEvents
        {
            /// <summary>
            /// Also 1, so it compares equal to a Close event from the key handlers.
            /// </summary>
            public const int CRITICAL_DISCONNECTED = (int)SceneEvent.Close;
        }

        public static class MessageEventType
        {
            /// <summary>
            /// Both constants in this class are 1, the Close value that PressBackButton sends to
            /// the rate-us and invite-reward destinations.
            /// </summary>
            public const int CLOSE_RATE_US_POPUP = (int)SceneEvent.Close;

            public const int CLOSE_INVITE_REWARD_POPUP = (int)SceneEvent.Close;
        }

        public enum EventsType
        {
            /// <summary>
            /// Takes SceneEvent.Close's value, so it shares the number 1 with the Close event.
            /// </summary>
            AddToScene_TapClose = SceneEvent.Close,
        }

        // Destinations by other names: the ids PressBackButton sends to.
        public static class DestinationType
        {
            /// <summary>
            /// The id PressBackButton addresses for FailPopupSummary, so a receiver filtering on
            /// this name gets those messages.
            /// </summary>
            public const int FailPopup = MessageDefinition.FAILSUMMARY_POPUP;
        }

        public static class List_SceneMessageDestinations
        {
            /// <summary>
            /// The same id as REWARD_POPUP, the destination PressBackButton uses for RewardPopup.
            /// </summary>
            public const int CampaignMapPopup = MessageDefinition.REWARD_POPUP;
        }

        public static class MessageDestination
        {
            /// <summary>
            /// These are the ids the back key addresses for RateUsPopup and InviteRewardPopup.
            /// Pairing each with the matching constant in MessageEventType lets a receiver test
            /// both To and EventType.
            /// </summary>
            public const int RateUsPopup = MessageDefinition.RATEUS_POPUP;

            public const int InviteRewardPopup = MessageDefinition.INVITEREWARD_POPUP;
        }

        /// <summary>
        /// The destination PressBackButton sends to for a scene state.
        /// </summary>
        private static readonly Dictionary<SceneStateType, int> _destinationOfState = new Dictionary<SceneStateType, int>
        {
            { SceneStateType.BeachShopScene, MessageDefinition.SHOP_POPUP },
            { SceneStateType.AskPassport, MessageDefinition.ASKPASSPORT_POPUP },
            { SceneStateType.ShareScene, MessageDefinition.SHAREEVENT_POPUP },
            { SceneStateType.DailyRewardPopup, MessageDefinition.DAILY_REWARD_POPUP },
            { SceneStateType.StarterPackPopup, MessageDefinition.STARTER_PACK_POPUP },
            { SceneStateType.StarterPackConfirmationPopup, MessageDefinition.STARTER_PACK_CONFIRMATION_POPUP },
        };

        /// <summary>
        /// Maps the state to its destination through _destinationOfState and delegates to the int
        /// overload. Only the six states in that map are accepted; any other, such as OptionScene,
        /// throws KeyNotFoundException. For BeachShopScene it returns the messages addressed to
        /// SHOP_POPUP, or null before Init.
        /// </summary>
        public static List<MessageData> GetMessageDataListForThisDestination(SceneStateType state)
        {
            return GetMessageDataListForThisDestination(_destinationOfState[state]);
        }

        /// <summary>
        /// Uses the same lookup as above, so it accepts only the same six states. The int overload
        /// then removes their messages, and does nothing before Init.
        /// </summary>
        public static void ClearMessageDataFromDestination(SceneStateType state)
        {
            ClearMessageDataFromDestination(_destinationOfState[state]);
        }

        #endregion
    }
}
