/*
 * Runs a daily-reward roulette: the wheel spins freely, and a stop press asks the reward
 * controller for a reward, eases the wheel onto that reward's slot, plays the slot's animation and
 * opens a reward popup, whose close restarts the spin. Which stop button appears depends on login
 * state, cooldown and ad readiness: free, watch an ad, or pay 9 gold. spinSpeed drives the
 * per-FixedUpdate free rotation, while virtualSpeed feeds only the tick-sound coroutine. While the
 * eased stop runs, spinSpeed is zero so that coroutine alone sets the angle. disableInput blocks
 * ProcessInput while a request, ad, login or reward sequence is pending. SetupPopupData must have
 * set the controller before the first stop button is shown.
 */
namespace v1
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	
	public class RoulettePopup : BaseMediumPopup
	{
		// ==============================================
		// INSPECTOR VARIABLES
		// ==============================================

		[Header("Spinning Config")]
		[SerializeField] private float delayBeforeStartSpinning;
		/// <summary>
		/// Seconds for the linear ramp up to maxSpeed and for the eased stop; each is the divisor
		/// that advances its coroutine's t from 0 to 1.
		/// </summary>
		[SerializeField] private float startSpinDuration;
		[SerializeField] private float stopSpinDuration;
		/// <summary>
		/// Degrees per second, since UpdateSpinnerBySpeed adds spinSpeed * deltaTime to the z
		/// angle.
		/// </summary>
		[SerializeField] private float maxSpeed;
		/// <summary>
		/// Extra full turns added to the landing angle; 3 adds 1080 degrees of travel before the
		/// wheel settles.
		/// </summary>
		[SerializeField] private float restingLap;
		/// <summary>
		/// When set, SpinToRewardCoroutine logs virtualSpeed every frame.
		/// </summary>
		[SerializeField] private bool debugSpeed;
		/// <summary>
		/// Reward name that the G key in FixedUpdate spins to.
		/// </summary>
		[SerializeField] private string testGetReward;

		[Header("Sound Config")]
		[SerializeField] private float degreePerTick;

		[Header("Sequence Config")]
		[SerializeField] private float pauseBeforePlayRewardAnim;

		[Header("Setup (Don't Mess)")]
		[SerializeField] private Animation jackpotAnimation;
		[SerializeField] private ButtonWithReward ButtonConnect;
		[SerializeField] private Button ButtonClose;
		[SerializeField] private Button ButtonStop_Free;
		[SerializeField] private Button ButtonStop_Ads;
		[SerializeField] private Button ButtonStop_Gold;
		/// <summary>
		/// Its z euler angle is the wheel angle, and its children RouletteSlot1..N/Container hold
		/// the reward clones.
		/// </summary>
		[SerializeField] private Transform Spinner;
		[SerializeField] private Transform RouletteRewardPrefab;
		[SerializeField] private Transform RouletteJackpotPrefab;

		// ==============================================
		// PRIVATE VARIABLES
		// ==============================================

		public string accessType = string.Empty;

		/// <summary>
		/// spinSpeed moves the wheel directly; virtualSpeed is the angular speed used to pace tick
		/// sounds, and during the stop it is measured from the eased angle.
		/// </summary>
		private float spinSpeed, virtualSpeed;
		/// <summary>
		/// Both are set by GetFinalAngleByName when a name matches and read later by
		/// ObtainedRewardCoroutine.
		/// </summary>
		private DailyReward.RandomRewardData obtainedRewardData;
		private int obtainedRewardIndex;
		/// <summary>
		/// Same order as rewardDatas: index i is the clone in slot i+1.
		/// </summary>
		private List<Transform> rewardTransformList;
		private List<DailyReward.RandomRewardData> rewardDatas;
		private Vector3 rotation;
		/// <summary>
		/// Set only by ShowStopSpinButton, so it is null until a stop button has been shown once.
		/// </summary>
		private Button currentStopButton;
		private bool disableInput;               // Prevent toucn/click while waiting for result
		private bool isPlayingTickSound;         // For controlling tick-playing coroutine
		private bool muteTickSound;              // For when showing ads
		private DailyRewardController dailyRewardController;
		private Coroutine spinningCoroutine;     // The running spin-up, for the debug key to stop

		// ==============================================
		// PUBLIC METHODS
		// ==============================================

		public override void Start()
		{
			// The base setup runs first, then node must be found before SetupLocalization reads
			// it.
			base.Start();
			
			node = transform.Find("TransformNode");
			SetupLocalization();

			// Set Spinner initial position (random from 0 to 360)
			SetSpinnerAngle(UnityEngine.Random.Range(0, 360));

			// Hide all buttons (except close) first
			HideAllButtons();
			// HideAllButtons also hides close, so it is re-enabled at once so the popup can still
			// be dismissed during the spin-up.
			ButtonClose.EnableButton(true, true);

			// Start spinning after brief delay.
			Invoke("StartSpinning", delayBeforeStartSpinning);

			JCGenericEvents.Inst().EnterPopup(SceneStateManager.SceneStateType.DailyRewardPopup.ToString());
			SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.DailyRewardPopup);
		}

		/// <summary>
		/// Called after the reward popup closes; the wheel spins up from where it stopped and
		/// ShowStopSpinButton then re-decides which button fits the new cooldown state.
		/// </summary>
		private void ReloadRoulette()
		{
			ButtonClose.EnableButton(true, true);
			StartSpinning();
		}

		public void SetupPopupData(DailyRewardController dailyRewardController)
		{
			this.dailyRewardController = dailyRewardController;
			PopulateRandomReward();
		}

		/// <summary>
		/// Close and the current stop button are disabled before asking, so no second request can
		/// start. The FREE path answers through a callback, while ADS and GOLD return the reward at
		/// once.
		/// </summary>
		private void GetRandomReward(RandomRewardTrigger trigger)
		{
			ButtonClose.EnableButton(false, true);
			currentStopButton.EnableButton(false, true);

			if (trigger == RandomRewardTrigger.FREE)
			{
				dailyRewardController.GetCooldownReward((DailyReward.RandomRewardData reward) => {
					// On a null reward, input and close are restored; the stop button only when the
					// controller is not on cooldown.
					if (reward == null)
					{
						disableInput = false;
						ButtonClose.EnableButton(true, true);
						// Reward is null = something went wrong! So check what that is.
						if (dailyRewardController.IsOnCooldown() == false)
						{
							currentStopButton.EnableButton(true, true);
							PopupManager.inst.SpawnPopup(POPUP_TYPE.ErrorPopup);
						}
					}
					else
					{
						SpinToReward(trigger, reward.name);
					}
				});
			}
			else
			{
				// Only the reward's name is passed on; SpinToReward looks it up again in the FREE
				// list.
				string rewardName = dailyRewardController.GetRandomReward(trigger).name;
				SpinToReward(trigger, rewardName);
			}
		}

		private void PopulateRandomReward()
		{
			// The slot layout always comes from the FREE list, so names drawn for ADS or GOLD are
			// placed by matching against this same list.
			rewardDatas = dailyRewardController.GetRewardListByTrigger(RandomRewardTrigger.FREE);
			rewardTransformList = new List<Transform>();

			for (int i = 0; i < rewardDatas.Count; i++)
			{
				DailyReward.RandomRewardData data = rewardDatas[i];

				Transform prefab = data.name == "Jackpot" ? RouletteJackpotPrefab : RouletteRewardPrefab;

				Transform clone = GameObject.Instantiate(prefab) as Transform;;
				// Index 0 goes to RouletteSlot1/Container, index 1 to RouletteSlot2/Container, and
				// so on.
				clone.SetParent(Spinner.Find("RouletteSlot"+(i+1)+"/Container"));
				// Zero position and rotation seat the clone exactly on its container, so it turns
				// with the wheel.
				clone.localPosition = clone.localEulerAngles = Vector3.zero;
				clone.localScale = Vector3.one;

				SetupDisplaySprite(clone, data);
				rewardTransformList.Add(clone);
			}
		}

		/// <summary>
		/// Time.deltaTime read inside FixedUpdate is the fixed step, so the wheel turns at
		/// spinSpeed degrees per simulated second.
		/// </summary>
		private void FixedUpdate()
		{
			UpdateSpinnerBySpeed();

			// Scene State System
			CheckSceneStateMessage();

			// Stops the spin-up and lands on testGetReward without asking the controller for a
			// reward.
			if (Input.GetKeyDown(KeyCode.G))
			{
				StopCoroutine(spinningCoroutine);
				SpinToReward(RandomRewardTrigger.FREE, testGetReward);
			}
		}

		public override void DespawnPopup()
		{
			base.DespawnPopup();

			SceneStateManager.SwitchToPreviousScene();
			// Removing the handler here keeps an ad reward that arrives after the popup is gone
			// from reaching it.
			v2.ads.AdsManager.OnReceiveReward -= onVideoComplete;
		}

		/// <summary>
		/// Input is ignored once the popup is marked for destruction or while a request is pending.
		/// The close branch does not return, so later buttons are still tested in the same call;
		/// only the connect branch returns true.
		/// </summary>
		public override bool  ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			if (toDestroy)
				return false;

			if (disableInput)
				return false;

			if (ButtonClose != null && ButtonClose.ProcessInput(pressed, hold, released, ray))
			{
				PopupManager.inst.DespawnPopup(this, false);
			}

			if (ButtonConnect != null && ButtonConnect.ProcessInput(pressed, hold, released, ray))
			{
				disableInput = true;
				ServerUserManager.inst.LoadAllInitialServerUserData(LoginSuccess, LoginFail);
				return true;
			}

			// Button : ButtonStop_Free
			if (ButtonStop_Free != null && ButtonStop_Free.ProcessInput(pressed, hold, released, ray))
			{
				disableInput = true;

				// The connectivity check comes before the request; on failure input is released at
				// once and an error popup is shown.
				if( NetworkChecker.inst.IsInternetReachable() )
				{
					GetRandomReward(RandomRewardTrigger.FREE);
				}
				else
				{
					disableInput = false;
					PopupManager.inst.SpawnPopup(POPUP_TYPE.ErrorPopup);
				}
			}

			// Button : ButtonStop_Ads
			if (ButtonStop_Ads != null && ButtonStop_Ads.ProcessInput(pressed, hold, released, ray))
			{
				disableInput = true;
				muteTickSound = true;

				// Subscribed before the ad is shown, once however often the button is pressed.
				// onVideoComplete and DespawnPopup both unsubscribe.
				v2.ads.AdsManager.OnReceiveReward -= onVideoComplete;
				v2.ads.AdsManager.OnReceiveReward += onVideoComplete;
				v2.ads.AdsManager.ShowVideoAds(SceneStateManager.SceneStateType.DailyRewardPopup.ToString(), (success, rewardData) => {
					// Input and the tick sound are restored whether or not the ad succeeded. The
					// reward itself only comes through onVideoComplete.
					disableInput = false;
					muteTickSound = false;
				});
			}

			// Button : ButtonStop_Gold
			if (ButtonStop_Gold != null && ButtonStop_Gold.ProcessInput(pressed, hold, released, ray))
			{
				// The 9-gold price matches SpendGold(9) and the amount written on the gold button.
				// Without enough gold the store opens with BuyGoldUnlockCooldownCallback as its
				// callback, which checks the balance again.
				if ( UserInfoManager.UserInfo.gold >= 9 ) {
					disableInput = true;
					BuyGoldUnlockCooldownCallback("DailyReward");
				}else{
					PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.StorePopup, "DailyReward", BuyGoldUnlockCooldownCallback);
				}
			}
			
			return false;
		}

		/// <summary>
		/// Any reward type clears the mute and unsubscribes, but only "DailyRandomReward" draws a
		/// reward.
		/// </summary>
		private void onVideoComplete(string rewardType)
		{
			muteTickSound = false;
			v2.ads.AdsManager.OnReceiveReward -= onVideoComplete;

			switch (rewardType)
			{
				case "DailyRandomReward" :
					GetRandomReward(RandomRewardTrigger.ADS);
					break;
			}
		}

		/// <summary>
		/// Deducts 9 gold, then either waits for the transaction report to sync or, if the reporter
		/// is not initialised, draws the GOLD reward at once.
		/// </summary>
		public void BuyGoldUnlockCooldownCallback(string param)
		{
			if (param == "DailyReward")
			{
				if (UserInfoManager.UserInfo.gold >= 9 )
				{
					MainLoader.Instance.Wallet.SpendGold(9, "DailyRandomReward", Wallet.GoldChangeReason.DefaultSpend);
					
					if (v2.ItemTransactionReporter.GetInstance().IsInitialised)
					{
						// Removing before adding leaves exactly one subscription, however many
						// purchases happen.
						v2.ItemTransactionReporter.GetInstance().OnCompleteTransactionSync -= successDeductGold;
						v2.ItemTransactionReporter.GetInstance().OnCompleteTransactionSync += successDeductGold;
						v2.ItemTransactionReporter.GetInstance().ReportItemTransaction(v2.ItemTransactionReporter.ItemType.DailyReward, string.Empty);
					}
					else
					{
						successDeductGold();
					}
				}
			}
		}

		private void successDeductGold()
		{
			GetRandomReward(RandomRewardTrigger.GOLD);
			// Unsubscribes after one call, so each purchase draws exactly one reward.
			v2.ItemTransactionReporter.GetInstance().OnCompleteTransactionSync -= successDeductGold;
		}

		private void LoginSuccess(string message)
		{
			disableInput = false;

			JuiceCubesAnalytic.GetInstance().FacebookActivity(JuiceCubesAnalytic.FromScreen.DailyRewardPopup, true);
			// Until the friend list has loaded, this method registers itself as the success
			// callback and fetches the list, so it runs a second time. Only that later pass hides
			// connect and shows a stop button.
			if (ServerUserManager.inst.fbFriendNotInstallList == null)
			{
				ServerUserManager.inst.successEventCallBack = LoginSuccess;
				ServerUserManager.inst.failedEventCallBack = LoginFail;
				ServerUserManager.inst.GetFriendNotInstallApp();
				return;
			}

			ButtonConnect.EnableButton(false, true);
			ShowStopSpinButton();
		}

		public void LoginFail(string error)
		{
			disableInput = false;
			PopupManager.inst.SpawnPopup(POPUP_TYPE.ErrorPopup);
		}

		// ==============================================
		// PRIVATE METHODS
		// ==============================================

		private float GetFinalAngleByName(string rewardName)
		{
			// Slot i is centred at -22.5 - 45*i degrees, which gives 45-degree slots; index 2 maps
			// to -112.5. With no match the loop returns -22.5 - 45*count (-382.5 for eight
			// entries) and leaves the previous obtained reward in place.
			float angle = -22.5f;

			for (int i = 0; i < rewardDatas.Count; i++)
			{
				if (rewardDatas[i].name == rewardName)
				{
					obtainedRewardIndex = i;
					obtainedRewardData = rewardDatas[i];
					return angle;
				}

				angle -= 45;
			}

			return angle;
		}

		private void StartSpinning()
		{
			StartCoroutine(PlayTickSoundRepeatingCoroutine());
			spinningCoroutine = StartCoroutine(StartSpinningCoroutine());
		}

		/// <summary>
		/// StartCoroutine runs SpinToRewardCoroutine up to its first yield, so GetFinalAngleByName
		/// has set the obtained reward before ObtainedRewardCoroutine starts. That coroutine waits
		/// pauseBeforePlayRewardAnim from this call, not from the moment the wheel stops.
		/// </summary>
		private void SpinToReward(RandomRewardTrigger trigger, string rewardName)
		{
			JCGenericEvents.Inst().CustEvents.GetDailyReward(accessType, trigger, rewardName);
			StartCoroutine(SpinToRewardCoroutine(rewardName));
			StartCoroutine(ObtainedRewardCoroutine());
		}

		private void SetupDisplaySprite(Transform clone, DailyReward.RandomRewardData data)
		{
			if (data.name == "Jackpot")
				return;

			// Only the first entry of rewardList picks the slot's animation and number; an amount
			// of 1 hides the number.
			string animationName = SeasonalUtils.GetClipString(data.rewardList[0].RewardType);
			int amount = data.rewardList[0].Value;

			clone.Find("Anim/Sprite").GetComponent<tk2dSpriteAnimator>().Play(animationName);
			if (amount == 1)
				clone.Find("Anim/Text").gameObject.SetActive(false);
			else
				clone.Find("Anim/Text").GetComponent<tk2dTextMesh>().text = amount.ToString();
		}

		/// <summary>
		/// The speed grows linearly: with startSpinDuration 2 and maxSpeed 720 it reaches about 360
		/// after one second. It is then pinned to maxSpeed, and the stop button appears one second
		/// later.
		/// </summary>
		private IEnumerator StartSpinningCoroutine()
		{
			float t = 0f;
			spinSpeed = virtualSpeed = 0;
			while (t < 1f)
			{
				spinSpeed = virtualSpeed = Mathf.Lerp(0, maxSpeed, t);
				t += Time.deltaTime/startSpinDuration;
				yield return null;
			}
			spinSpeed = virtualSpeed = maxSpeed;

			// Wait a sec, then show STOP button
			yield return new WaitForSeconds(1f);
			ShowStopSpinButton();
		}

		private IEnumerator SpinToRewardCoroutine(string rewardName)
		{
			// Zeroing spinSpeed stops UpdateSpinnerBySpeed, so only this coroutine moves the
			// wheel, while virtualSpeed keeps the ticks going.
			spinSpeed = 0;
			virtualSpeed = maxSpeed;
			float t = 0;

			// A jitter of ±17.5 stays inside the slot's ±22.5 half-width. For slot 1 with
			// restingLap 3, the target is -67.5 + 1080 = 1012.5, give or take 17.5.
			float target = GetFinalAngleByName(rewardName) + 360f * restingLap + UnityEngine.Random.Range(-17.5f, 17.5f);
			float start = Spinner.localEulerAngles.z;
			float output = 0;
			float oldOutput = start;
			while (t < 1f)
			{
				output = MathUtils.EaseOutQuint(start, target, t);
				// This is the angle moved since the last frame divided by its duration, so the
				// ticks slow down as the ease-out decelerates.
				virtualSpeed = (output - oldOutput)/Time.deltaTime;

				oldOutput = output;

				if (debugSpeed)
					Debug.Log(virtualSpeed);
				SetSpinnerAngle(output);

				t += Time.deltaTime/stopSpinDuration;
				yield return null;
			}
			virtualSpeed = 0;
			// Ends the tick coroutine, and the angle is snapped to the exact target in case the
			// last eased step fell short.
			isPlayingTickSound = false;
			SetSpinnerAngle(target);
		}

		private IEnumerator ObtainedRewardCoroutine()
		{
			yield return new WaitForSeconds(pauseBeforePlayRewardAnim);

			Animation anim = rewardTransformList[obtainedRewardIndex].Find("Anim").GetComponent<Animation>();
			if (obtainedRewardData.name == "Jackpot")
			{
				anim.Play("JackpotPrize");
				// Each wait lasts for the length of the clip set as default on that Animation.
				yield return new WaitForSeconds(anim[anim.clip.name].length);
				jackpotAnimation.Play();
				yield return new WaitForSeconds(jackpotAnimation[jackpotAnimation.clip.name].length);
				anim.Play("JackpotPrize_Reset");

				// Popup Received Rewards
				var popup = (GenericMessagePopup_GetItems)PopupManager.inst.SpawnPopup(POPUP_TYPE.GenericMessagePopup_GetItems);
				popup.SetupReward(obtainedRewardData.rewardList);
				popup.SetupCloseButtonCallback(OnConfirmGetItemPopup);
			}
			else
			{
				anim.Play();
				yield return new WaitForSeconds(anim[anim.clip.name].length);

				// Popup Received Rewards
				var popup = (GenericMessagePopup_GetItems)PopupManager.inst.SpawnPopup(POPUP_TYPE.GenericMessagePopup_GetItems);
				popup.SetupReward(obtainedRewardData.rewardList);
				popup.SetupCloseButtonCallback(OnConfirmGetItemPopup);
			}
		}

		private bool OnConfirmGetItemPopup()
		{
			disableInput = false;
			muteTickSound = false;
			ReloadRoulette();
			return true;
		}

		/// <summary>
		/// A speed of exactly zero marks the wheel as stopped or under eased control, so the frame
		/// is skipped.
		/// </summary>
		private void UpdateSpinnerBySpeed()
		{
			// If spinning stopped, don't update spinner angle.
			if (spinSpeed == 0)
				return;

			rotation = Spinner.localEulerAngles;
			rotation.z += spinSpeed * Time.deltaTime;
			Spinner.localEulerAngles = rotation;
		}

		/// <summary>
		/// Accumulates degrees turned and plays one tick per degreePerTick. With degreePerTick 15
		/// and 12 degrees per frame, about every 1.25 frames. While muted the sum keeps growing; on
		/// unmute one tick plays and the modulo keeps only the remainder.
		/// </summary>
		private IEnumerator PlayTickSoundRepeatingCoroutine()
		{
			isPlayingTickSound = true;
			float tick = 0f;
			while (isPlayingTickSound)
			{
				tick += virtualSpeed * Time.deltaTime;
				if (tick >= degreePerTick && muteTickSound == false)
				{
					AudioManager.inst.PlayEnvironmentSound("DailyRouletteTick");
					tick %= degreePerTick;
				}
				yield return null;
			}
		}

		/// <summary>
		/// Only z changes; x and y are read back from the transform and kept.
		/// </summary>
		private void SetSpinnerAngle(float angle)
		{
			rotation = Spinner.localEulerAngles;
			rotation.z = angle;
			Spinner.localEulerAngles = rotation;
		}

		// -------------------------------------
		// Input related
		// -------------------------------------

		private void SetupLocalization()
		{	
			Localization.setLocalizeText(node, "Title", Localization.res.DAILYREWARD_Header.ToUpper());

			ButtonStop_Free.SetText(Localization.res.GENERIC_Stop.ToUpper());
			ButtonStop_Gold.SetText(Localization.res.GENERIC_Stop.ToUpper());
			ButtonStop_Ads.SetText(Localization.res.GENERIC_Stop.ToUpper());
			ButtonConnect.SetText(Localization.res.Connect.ToUpper());

			ButtonConnect.SetupRewardIcon();
		}

		/// <summary>
		/// Buttons are chosen in priority order: connect when logged out, free when not on
		/// cooldown, ads when a video is ready, otherwise gold priced at 9. The first match
		/// returns, so exactly one button is enabled.
		/// </summary>
		private void ShowStopSpinButton()
		{
			disableInput = false;

			if( !ServerUserManager.inst.IsLoggedIn )
			{
				ButtonConnect.EnableButton(true, true);
				return;
			}

			// If not in cooldown, show Free button
			if (dailyRewardController.IsOnCooldown() == false)
			{
				ButtonStop_Free.EnableButton(true, true);
				currentStopButton = ButtonStop_Free;
				return;
			}
			// If in cooldown, determine which button to show (Gold/Ads)
			else
			{
				if (v2.ads.AdsManager.HasVideoAd && v2.ads.AdsManager.IsVideoAdReady(SceneStateManager.SceneStateType.DailyRewardPopup.ToString())) 
				{
					ButtonStop_Ads.EnableButton(true, true);
					currentStopButton = ButtonStop_Ads;
					return;
				}
				else
				{
					ButtonStop_Gold.EnableButton(true, true);
					// change button to Gold
					ButtonStop_Gold.transform.Find("Anim/Amount").GetComponent<tk2dTextMesh>().text = 9.ToString();
					currentStopButton = ButtonStop_Gold;
					return;
				}
			}
		}

		private void HideAllButtons()
		{
			ButtonClose.EnableButton(false, false);
			ButtonConnect.EnableButton(false, false);
			ButtonStop_Ads.EnableButton(false, false);
			ButtonStop_Free.EnableButton(false, false);
			ButtonStop_Gold.EnableButton(false, false);
		}

		protected override void CheckSceneStateMessage()
		{
			List<MessageData> messages = SceneStateManager.GetMessageDataListForThisDestination(SceneStateManager.SceneStateType.DailyRewardPopup);
			if (messages != null && messages.Count > 0)
			{
				foreach (MessageData messageData in messages)
				{
					// A critical disconnect closes the popup only when no request is pending. The
					// messages are cleared either way, so a disconnect that arrives while input is
					// disabled is dropped.
					if (messageData.EventType == SceneStateManager.SceneEvents.CRITICAL_DISCONNECTED && !disableInput)
					{
						PopupManager.inst.DespawnPopup(this, false);
					}
				}

				// Clear all messages that sent to this popup
				SceneStateManager.ClearMessageDataFromDestination(SceneStateManager.SceneStateType.DailyRewardPopup);
			}
		}
	}
}
