/*
 * Drives the popups' buttons by tapping their sprite paths through GameHost, then checks gold,
 * gifts, tickets, the current scene and which popups are active. OpenBrief and LoseALevel build
 * the two common starting points. The first is a brief spawned on the map with the pre-game
 * boosters unlocked and a chosen amount of gold. The second is a level lost and given up, which
 * leaves the fail popup open. BoosterTap, IsSelected and Gifts turn a brief slot or a booster type
 * into the path or count a test checks. The waits after taps let popups open and close before the
 * asserts.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Billing;
using Facebook.Unity;
using Host;
using UnityEngine;
using v1;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The jobs of the map's and the game's popups, driven by taps and keys as a player would.
	/// </summary>
	public class PopupJobTests
	{
		// A moves level without a tutorial; its brief offers FiveMoreMove (6 gold), StartWithVHBoom
		// and StartWithColorBoom (9 gold each), unlocked after level 10.
		private const int Level = 4;

		/// <summary>
		/// Path prefix of the brief's objects, to which the helpers add a panel or button.
		/// </summary>
		private const string Brief = "BriefPopup(Clone)/TransformNode/";

		private static string BoosterTap(int n)
		{
			// Panels are numbered from 1; panel 2 is StartWithVHBoom, as the close test's
			// PreBoosters check shows.
			return Brief + "BoosterPanel" + n + "/Button/Anim/Sprite";
		}

		private static bool IsSelected(int n)
		{
			// A panel counts as selected only while its Check sprite is active.
			return GameHost.FindActive(Brief + "BoosterPanel" + n + "/Button/Anim/Check") != null;
		}

		private static int Gifts(BoosterTypeDef type)
		{
			return ServerUserManager.inst.giftManager.GetGiftCount(BoosterData.BoosterDict[type]);
		}

		/// <summary>
		/// The map with the pre-game boosters unlocked, and the brief of the level opened as a tap
		/// on the map would.
		/// </summary>
		private static void OpenBrief(int gold)
		{
			TestBoot.Boot();
			// Unlocking level 11 puts the player past the boosters' unlock.
			UserInfoManager.UserInfo.SetLevelUnlocked(11, true);
			UserInfoManager.UserInfo.gold = gold;
			UserInfoManager.UserInfo.levelId = Level;
			// A new session: no pre-game choice kept in memory from an earlier one.
			BoosterManager.inst.PreBoosters.Clear();
			// The brief is spawned directly rather than by a map tap, so both levelId and
			// currentLevelData are set to Level first.
			Main.inst.currentLevelData = LevelDataManager.GetLevelData(Level);
			PopupManager.inst.SpawnPopup(POPUP_TYPE.BriefPopup);
			GameHost.Wait(1f);
		}

		/// <summary>
		/// A level lost and given up: the game's own way to the fail popup.
		/// </summary>
		private static void LoseALevel(int? gold = null)
		{
			TestBoot.Boot(level: Level);
			// Null keeps the boot's gold; a value replaces it before play, as the video test needs
			// 0.
			UserInfoManager.UserInfo.gold = gold ?? UserInfoManager.UserInfo.gold;
			GameHost.Wait(1f);
			GameHost.Tap(Brief + "ButtonPlay/Anim/Sprite");
			GameHost.Wait(5f);
			// The editor's lose key.
			GameHost.Run("key L", System.IO.TextWriter.Null);
			GameHost.Wait(3f);
			GameHost.Tap("FailConfirmPopup(Clone)/TransformNode/Panel1/ButtonEnd/Anim/Sprite");
			GameHost.Wait(6f);
			// Callers can rely on the fail popup being open after this.
			Assert.NotNull(GameHost.FindActive("FailPopup(Clone)"));
		}

		[Fact]
		public void BriefBoostersTakeFromTheGoldLeftAndPlayPaysAGiftBeforeGold()
		{
			OpenBrief(gold: 9);
			ServerUserManager.inst.giftManager.AddGift(BoosterData.BoosterDict[BoosterTypeDef.FiveMoreMove]);

			GameHost.Tap(BoosterTap(2));
			GameHost.Tap(BoosterTap(1));
			Assert.True(IsSelected(1) && IsSelected(2));
			// Selecting boosters reserves gold but does not spend it: gold still reads 9, with the
			// FiveMoreMove gift covering one pick and the 9 gold the other.
			Assert.Equal(9, UserInfoManager.UserInfo.gold);

			// The 9 gold are taken by the second booster: the third sends to the store.
			GameHost.Tap(BoosterTap(3));
			GameHost.Wait(1f);
			// With no gold left free, the third pick stays off and the store opens; closing the
			// store returns to the brief.
			Assert.False(IsSelected(3));
			GameHost.Tap("StorePopup(Clone)/TransformNode/ButtonClose/Anim/Sprite");
			GameHost.Wait(1f);
			Assert.Null(GameHost.FindActive("StorePopup(Clone)"));

			GameHost.Tap(Brief + "ButtonPlay/Anim/Sprite");
			GameHost.Wait(3f);
			Assert.Equal("GameScreen", SceneManager.inst.currentSceneName);
			Assert.Equal(0, Gifts(BoosterTypeDef.FiveMoreMove));
			// Play pays for the picks: the gift is used and the 9 gold are spent, leaving 0 of
			// each.
			Assert.Equal(0, UserInfoManager.UserInfo.gold);
		}

		[Fact]
		public void BriefCloseGoesBackToTheMapKeepingTheChoiceUnpaid()
		{
			OpenBrief(gold: 9);
			GameHost.Tap(BoosterTap(2));

			GameHost.Tap(Brief + "ButtonClose/Anim/Sprite");
			GameHost.Wait(1f);

			Assert.Null(GameHost.FindActive("BriefPopup(Clone)"));
			Assert.Equal("LevelSelect", SceneManager.inst.currentSceneName);
			Assert.Equal(9, UserInfoManager.UserInfo.gold);
			// The choice stays in BoosterManager.PreBoosters after the brief closes, with no gold
			// charged.
			Assert.Contains(BoosterTypeDef.StartWithVHBoom, BoosterManager.inst.PreBoosters);
		}

		[Fact]
		public void BriefPlayWithoutATicketOpensNoTicketAndDropsTheChoice()
		{
			OpenBrief(gold: 9);
			UserInfoManager.UserInfo.ticket = 0;
			// No tickets, with lastPlayTime set to now, means none has refilled yet, so Play is
			// refused.
			UserInfoManager.UserInfo.lastPlayTime = System.DateTime.Now.ToFileTime();
			GameHost.Tap(BoosterTap(2));

			GameHost.Tap(Brief + "ButtonPlay/Anim/Sprite");
			GameHost.Wait(1f);

			Assert.NotNull(GameHost.FindActive("NoTicketPopup(Clone)"));
			Assert.Equal("LevelSelect", SceneManager.inst.currentSceneName);
			// The refusal drops the selection and charges nothing.
			Assert.False(IsSelected(2));
			Assert.Equal(9, UserInfoManager.UserInfo.gold);
		}

		[Fact]
		public void FailRetryWithATicketReopensTheBriefWhoseCloseGoesToTheMap()
		{
			LoseALevel();
			int tickets = UserInfoManager.UserInfo.Ticket;

			GameHost.Tap("FailPopup(Clone)/TransformNode/ButtonRetry/Anim/Sprite");
			GameHost.Wait(1f);
			Assert.Null(GameHost.FindActive("FailPopup(Clone)"));
			Assert.NotNull(GameHost.FindActive("GameScreen/BriefPopup(Clone)"));
			// Retry reopens the brief over the game screen without spending a ticket.
			Assert.Equal(tickets, UserInfoManager.UserInfo.Ticket);

			GameHost.Tap(Brief + "ButtonClose/Anim/Sprite");
			GameHost.Wait(2f);
			// Closing that brief leaves the game screen for the map.
			Assert.Equal("LevelSelect", SceneManager.inst.currentSceneName);
		}

		[Fact]
		public void FailVideoRewardShowsTheGoldGiven()
		{
			// With no gold, the video's reward is 2 gold.
			LoseALevel(gold: 0);

			GameHost.Tap("FailPopup(Clone)/TransformNode/ButtonVideoAds/Anim/Sprite");
			GameHost.Wait(2f);

			string dump = GameHost.Dump();
			Assert.Contains("GenericMessagePopup_GetItems(Clone)/summaryRewards0  tk2dSpriteAnimator clipName=\"Gold\"", dump);
			Assert.Contains("GenericMessagePopup_GetItems(Clone)/summaryTexts0  tk2dTextMesh text=\"2\"", dump);
			// The reward popup's first summary slot shows a Gold icon and 2, matching the 2 gold
			// added.
			Assert.Equal(2, UserInfoManager.UserInfo.gold);
		}

		[Fact]
		public void FailVideoAfterASignInFromTheFriendPanelRewardsOnce()
		{
			LoseALevel(gold: 0);
			// The level is unlocked, so the sign-in rebuilds the popup in place.
			UserInfoManager.UserInfo.SetLevelUnlocked(Level, true);
			try
			{
				GameHost.Tap("FailPopup(Clone)/BotNode/FriendPanelPrefab(Clone)/FriendPanelNode/ConnectPanel/ButtonConnectContainer/ButtonConnect");
				// Holds the test until the login and the friends list are both in, so the popup
				// has been rebuilt before the video tap.
				TestBoot.WaitFor(() => ServerUserManager.inst.IsLoggedIn && ServerUserManager.inst.fbFriendNotInstallList != null);
				GameHost.Wait(1f);

				// Out of hearts as well: a second reward would be a heart.
				UserInfoManager.UserInfo.ticket = 0;
				UserInfoManager.UserInfo.lastPlayTime = System.DateTime.Now.ToFileTime();
				GameHost.Tap("FailPopup(Clone)/TransformNode/ButtonVideoAds/Anim/Sprite");
				GameHost.Wait(2f);
				Assert.Equal(2, UserInfoManager.UserInfo.gold);
				// Only one reward is paid: gold goes from 0 to 2 and the ticket count stays 0.
				Assert.Equal(0, UserInfoManager.UserInfo.Ticket);
			}
			finally
			{
				// Logging out in finally keeps the signed-in state out of other tests.
				FB.LogOut();
			}
		}

		[Fact]
		public void FailQuitGoesToTheMap()
		{
			LoseALevel();
			// The component is kept before Quit destroys its object, so it can be compared with
			// handler targets.
			FailPopup popup = GameHost.FindActive("FailPopup(Clone)").GetComponent<FailPopup>();

			GameHost.Tap("FailPopup(Clone)/TransformNode/ButtonQuit/Anim/Sprite");
			GameHost.Wait(2f);

			Assert.Equal("LevelSelect", SceneManager.inst.currentSceneName);
			Assert.Null(GameHost.FindActive("FailPopup(Clone)"));
			Assert.False(PopupManager.inst.AreActivePopups());
			// Gone with the game screen, it no longer hears the next level's ask for a video.
			Action<bool> asks = (Action<bool>)typeof(v2.ads.AdsManager).GetField("OnVideoAvailability", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			// Reads AdsManager's private static OnVideoAvailability by reflection. The check
			// passes when the delegate is null or none of its handlers targets the old popup.
			Assert.True(asks == null || Array.TrueForAll(asks.GetInvocationList(), handler => handler.Target != (object)popup));
		}

		[Fact]
		public void ShopBuysACharmForGoldAfterTheConfirmation()
		{
			TestBoot.Boot();
			UserInfoManager.UserInfo.gold = 100;
			PopupManager.inst.SpawnPopup(POPUP_TYPE.ShopPopup);
			GameHost.Wait(1f);

			// Panel2 is the Freeze-time charm (30 gold).
			GameHost.Tap("ShopPopup(Clone)/TransformNode/Panel2/ButtonBuy/Anim/Sprite");
			GameHost.Wait(1f);
			// The first tap only asks for confirmation; the charm is not granted yet.
			Assert.False(UserInfoManager.UserInfo.freezeTime);
			GameHost.Tap("ConfirmBuyCharmPopup(Clone)/TransformNode/ButtonBuy/Anim/Sprite");
			GameHost.Wait(1f);

			Assert.True(UserInfoManager.UserInfo.freezeTime);
			// 100 - 30 = 70 gold after the charm.
			Assert.Equal(70, UserInfoManager.UserInfo.gold);
			Assert.NotNull(GameHost.FindActive("CongratsBuyCharmPopup(Clone)"));
			Assert.Null(GameHost.FindActive("ConfirmBuyCharmPopup(Clone)"));
		}

		[Fact]
		public void ShopShortOfGoldSendsToTheStoreAndBuysNothing()
		{
			TestBoot.Boot();
			UserInfoManager.UserInfo.gold = 10;
			PopupManager.inst.SpawnPopup(POPUP_TYPE.ShopPopup);
			GameHost.Wait(1f);

			// Panel1 is the Heart-slot charm (50 gold).
			GameHost.Tap("ShopPopup(Clone)/TransformNode/Panel1/ButtonBuy/Anim/Sprite");
			GameHost.Wait(1f);
			GameHost.Tap("ConfirmBuyCharmPopup(Clone)/TransformNode/ButtonBuy/Anim/Sprite");
			GameHost.Wait(1f);

			// With 10 gold against 50, the confirmation opens the store: no charm, no
			// congratulations, and gold unchanged.
			Assert.NotNull(GameHost.FindActive("StorePopup(Clone)"));
			Assert.Null(GameHost.FindActive("CongratsBuyCharmPopup(Clone)"));
			Assert.False(UserInfoManager.UserInfo.moreTicket);
			Assert.Equal(10, UserInfoManager.UserInfo.gold);
		}

		[Fact]
		public void TheRemoveButtonWithNoStockSellsAPackOfThreeForGold()
		{
			// Level 8 comes after the in-game boosters' unlock.
			BoardTests.Play(8);
			UserInfoManager.UserInfo.gold = 30;
			Assert.Equal(0, Gifts(BoosterTypeDef.RemoveOneFruit));
			// BoosterPanel2 here is the game screen's panel, not the brief's; with no stock it
			// opens the pack offer and pauses the board.
			GameHost.Tap("BoosterPanel2/Button/Anim/Sprite");
			GameHost.Wait(1f);
			Assert.False(GameSceeneManager.IsRunning);

			// The pack of three costs 24 gold.
			GameHost.Tap("BuyBoosterPackPopup(Clone)/TransformNode/ButtonPay/Anim/Sprite");
			GameHost.Wait(1f);

			// 30 - 24 leaves 6 gold, and the pack puts three RemoveOneFruit gifts in stock.
			Assert.Equal(6, UserInfoManager.UserInfo.gold);
			Assert.Equal(3, Gifts(BoosterTypeDef.RemoveOneFruit));
			Assert.Null(GameHost.FindActive("BuyBoosterPackPopup(Clone)"));
			// Once the popup has gone, the bought booster is active on the board.
			Assert.True(GameSceeneManager.IsRunning);
			Assert.True(GameSceeneManager.boardManager.isRemoveingCubeBooster);
			Assert.NotNull(GameHost.FindActive("BoosterPanel2/Button/Anim/Selected"));
		}

		[Fact]
		public void AskPassportBuysTheMissingPassportsWithGold()
		{
			TestBoot.Boot();
			UserInfoManager.UserInfo.gold = 100;
			// levelId one past GATE_LEVEL_ID puts the player at the gate the popup asks about.
			UserInfoManager.UserInfo.levelId = UserInfo.GATE_LEVEL_ID + 1;
			PopupManager.inst.SpawnPopup(POPUP_TYPE.AskPassportPopup);
			GameHost.Wait(1f);
			int price = GameConfig.inst.PassportSale[0];

			GameHost.Tap("AskPassportPopup(Clone)/TransformNode/ButtonBuy/Anim/Sprite");
			GameHost.Wait(1f);

			// One buy fills the passports to 3 for PassportSale[0] gold.
			Assert.Equal(3, UserInfoManager.UserInfo.passport);
			Assert.Equal(100 - price, UserInfoManager.UserInfo.gold);
			Assert.Null(GameHost.FindActive("AskPassportPopup(Clone)"));
		}

		[Fact]
		public void AskPassportWithEveryPassportCollectedTakesOnlyItsClose()
		{
			TestBoot.Boot();
			UserInfoManager.UserInfo.gold = 100;
			UserInfoManager.UserInfo.levelId = UserInfo.GATE_LEVEL_ID + 1;
			UserInfoManager.UserInfo.SetLevelUnlocked(UserInfo.GATE_LEVEL_ID + 1, true);
			// A count above 3, as a server sync can store.
			UserInfoManager.UserInfo.SetLevelHiscore(UserInfo.GATE_LEVEL_ID + 1, 4);
			PopupManager.inst.SpawnPopup(POPUP_TYPE.AskPassportPopup);
			GameHost.Wait(1f);
			// With the count already above 3, the popup has a single button; the Buy tap then
			// charges nothing, and the close removes the popup.
			Assert.Single(GameHost.FindActive("AskPassportPopup(Clone)").GetComponent<AskPassportPopup>().btnList);

			GameHost.Tap("AskPassportPopup(Clone)/TransformNode/ButtonBuy/Anim/Sprite");
			GameHost.Tap("AskPassportPopup(Clone)/TransformNode/ButtonClose/Anim/Sprite");
			GameHost.Wait(1f);

			Assert.Equal(100, UserInfoManager.UserInfo.gold);
			Assert.Null(GameHost.FindActive("AskPassportPopup(Clone)"));
		}

		/// <summary>
		/// Gold, tickets and the gifts the wheel gives, summed.
		/// </summary>
		private static int Belongings()
		{
			// Every wheel prize adds to gold, tickets or one of these four gifts, so any reward
			// raises the sum.
			return UserInfoManager.UserInfo.gold + UserInfoManager.UserInfo.Ticket + Gifts(BoosterTypeDef.RemoveOneFruit)
				+ Gifts(BoosterTypeDef.SwitchTwoFruits) + Gifts(BoosterTypeDef.ShuffleGameBoard) + Gifts(BoosterTypeDef.DestroyCastle);
		}


		[Fact]
		public void RouletteFreeSpinGivesOneRewardPerCooldown()
		{
			TestBoot.Boot();
			UserInfoManager.UserInfo.ticket = 1;
			UserInfoManager.UserInfo.lastPlayTime = System.DateTime.Now.ToFileTime();
			LevelSelect map = SceneManager.inst.currentScene.GetComponent<LevelSelect>();
			map.ShowDailyRewardPopup("MAP");
			GameHost.Wait(2f);
			try
			{
				// The free spin asks for a login first.
				GameHost.Tap("RoulettePopup(Clone)/ButtonConnect/Anim/Sprite");
				Button free = GameHost.FindActive("RoulettePopup(Clone)/ButtonStop_Free").GetComponent<Button>();
				// The free stop stays disabled until the login finishes, and WaitFor holds the
				// test until it is enabled.
				TestBoot.WaitFor(() => !free.disabled);
				int before = Belongings();

				GameHost.Tap("RoulettePopup(Clone)/ButtonStop_Free/Anim/Sprite");
				GameHost.Wait(1f);
				Assert.True(Belongings() > before);
				// After the free spin the controller is on cooldown, so the next opening gets no
				// free stop.
				Assert.True(map.DailyRewardController.IsOnCooldown());
				int after = Belongings();

				// Opened again within the cooldown, the wheel has no free stop.
				GameHost.Tap("RoulettePopup(Clone)/ButtonClose/Anim/Sprite");
				GameHost.Wait(1f);
				map.ShowDailyRewardPopup("MAP");
				GameHost.Wait(4f);
				free = GameHost.FindActive("RoulettePopup(Clone)/ButtonStop_Free").GetComponent<Button>();
				Assert.True(free.disabled);
				GameHost.Tap("RoulettePopup(Clone)/ButtonStop_Free/Anim/Sprite");
				GameHost.Wait(1f);
				// Within the cooldown the free stop is disabled, and a tap on it leaves the sum at
				// after.
				Assert.Equal(after, Belongings());
			}
			finally
			{
				FB.LogOut();
			}
		}

		[Fact]
		public void RateUsYesStopsThePromptLaterPutsItOffNoRecordsNothing()
		{
			TestBoot.Boot();
			// The level at which the prompt is due, read before any answer.
			int first = PersistentStorage.GetInt("RateUsLevel");

			Assert.Equal(first, RateAnswer("BtnNoWay"));
			Assert.Equal(first + v2.RateUsService.Instance.RateLaterIncrement, RateAnswer("BtnClose"));
			// No way leaves the level as it was, the close adds RateLaterIncrement, and Absolutely
			// sets int.MaxValue, a level no player reaches.
			Assert.Equal(int.MaxValue, RateAnswer("BtnAbsolutely"));
			Assert.Contains(Application.OpenedUrls, url => url.StartsWith("market://"));
		}

		private static int RateAnswer(string button)
		{
			// Each call spawns a fresh prompt, taps one answer and returns the stored RateUsLevel
			// once the prompt has closed.
			PopupManager.inst.SpawnPopup(POPUP_TYPE.RateUsPopup);
			GameHost.Wait(1f);
			GameHost.Tap("RateUsPopup(Clone)/" + button + "/Anim/Sprite");
			GameHost.Wait(1f);
			Assert.Null(GameHost.FindActive("RateUsPopup(Clone)"));
			return PersistentStorage.GetInt("RateUsLevel");
		}

		// Blocked by the prefab stand-in: a serialized array field (StarterPackPopup.alignments) is
		// left null, where Unity loads it empty, so Set throws in Align.
		[Fact]
		public void StarterPackBuyIsUnpaidUntilTheStorePays()
		{
			TestBoot.Boot();
			int gold = UserInfoManager.UserInfo.gold;
			SalePack pack = new SalePack("TestPack", "jc.hardcurrency.15", new List<Reward> { new Reward { RewardType = RewardType.GOLD, Value = 15 } }, 0, true);
			// As SalePackAutomaticPopup opens it.
			StarterPackPopup popup = PopupManager.inst.SpawnPopup(POPUP_TYPE.StarterPackPopup, string.Empty, null, JCCustomEvents.DisplayType.Spawn) as StarterPackPopup;
			popup.Set(pack);
			popup.SetButton(v2.PurchaseService.Instance.GetPurchaser().GetPriceTag(pack.ProductID));
			GameHost.Wait(1f);
			const string buy = "StarterPackPopup(Clone)/buttonBuy/Anim/Sprite";

			GameHost.Tap(buy);
			GameHost.Wait(1f);
			Assert.Equal(gold, UserInfoManager.UserInfo.gold);
			// Unpaid, the buy changes no gold and the popup stays open for another try.
			Assert.NotNull(GameHost.FindActive("StarterPackPopup(Clone)"));

			BillingStore.PayNextPurchaseForTest();
			GameHost.Tap(buy);
			GameHost.Wait(1f);
			Assert.Equal(gold + 15, UserInfoManager.UserInfo.gold);
			// Paid, the pack's 15 gold arrive and the popup closes.
			Assert.Null(GameHost.FindActive("StarterPackPopup(Clone)"));
		}

		[Fact]
		public void TheBackKeyClosesThePopupListeningForIt()
		{
			TestBoot.Boot();
			PopupManager.inst.SpawnPopup(POPUP_TYPE.ShopPopup);
			GameHost.Wait(1f);
			GameHost.Run("key Escape", System.IO.TextWriter.Null);
			GameHost.Wait(1f);
			// Escape reaches the popup listening for the back key, here the shop, and closes it.
			Assert.Null(GameHost.FindActive("ShopPopup(Clone)"));

			OpenBrief(gold: 0);
			GameHost.Run("key Escape", System.IO.TextWriter.Null);
			GameHost.Wait(1f);
			Assert.Null(GameHost.FindActive("BriefPopup(Clone)"));
			// On the brief, the back key closes it and leaves the player on the map.
			Assert.Equal("LevelSelect", SceneManager.inst.currentSceneName);
		}
	}
}
