/*
 * Exercises the player's saved state through the objects TestBoot.Boot creates: UserInfoManager's
 * UserInfo, the wallet on MainLoader, RewardManager, the gift manager and PurchaseService. Each
 * test boots clean and changes state the way a game path would, sometimes repeating that path's
 * steps inline. Most then call Restart, a boot that keeps the data folder, to check that the
 * change was stored and reloads.
 */
using System;
using System.Collections.Generic;
using Billing;
using Host;
using v1;
using v2;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The player's saved state, wallet, gifts and purchases, through the objects the boot makes.
	/// A restart is a new boot over the same data folder.
	/// </summary>
	public class PlayerDataTests
	{
		/// <summary>
		/// clean: false keeps the data folder, so the next asserts read what the previous boot
		/// saved.
		/// </summary>
		private static void Restart()
		{
			TestBoot.Boot(clean: false);
		}

		[Fact]
		public void GoldSpentAndAddedIsKeptAcrossARestart()
		{
			TestBoot.Boot();
			int start = UserInfoManager.UserInfo.gold;
			List<int> heard = new List<int>();
			// The listener records only the change amount, so spends arrive negative and additions
			// positive.
			MainLoader.Instance.Wallet.Register((balance, added, reason) => heard.Add(added));

			Assert.True(MainLoader.Instance.Wallet.SpendGold(9, "RemoveOneFruit", Wallet.GoldChangeReason.DefaultSpend));
			MainLoader.Instance.Wallet.AddGold(15, Wallet.GoldChangeReason.GoldStore);
			// A spend above the balance returns false and reaches no listener, so heard holds only
			// -9 and 15.
			Assert.False(MainLoader.Instance.Wallet.SpendGold(start + 100, "Passport3", Wallet.GoldChangeReason.DefaultSpend));

			Assert.Equal(new[] { -9, 15 }, heard);
			Restart();
			// After the restart, gold is start - 9 + 15, for example 20 becomes 26.
			Assert.Equal(start - 9 + 15, UserInfoManager.UserInfo.gold);
		}

		[Fact]
		public void ATicketSpentRefillsOverTime()
		{
			TestBoot.Boot();
			UserInfo user = UserInfoManager.UserInfo;
			int full = user.Ticket;
			Assert.True(user.IsTicketFull());

			// As BriefPopup.PlayLevel spends one.
			if (user.IsTicketFull())
				user.lastPlayTime = DateTime.Now.ToFileTime();
			// lastPlayTime is set while still full, so the refill clock starts at the first of the
			// two spends.
			user.Ticket--;
			user.Ticket--;
			// The save comes before Restart so that the reboot reads the two spends back.
			UserInfoManager.Save();
			Restart();
			Assert.Equal(full - 2, UserInfoManager.UserInfo.Ticket);

			// One refill period (GameConfig.TicketRefillSeconds) and a minute have passed.
			UserInfoManager.UserInfo.lastPlayTime = DateTime.Now.AddSeconds(-GameConfig.inst.TicketRefillSeconds - 60).ToFileTime();
			// Setting lastPlayTime back one refill period plus a minute makes Ticket read one
			// higher, full - 2 becoming full - 1, so the property counts refills from the time
			// elapsed.
			Assert.Equal(full - 1, UserInfoManager.UserInfo.Ticket);
			Assert.False(UserInfoManager.UserInfo.IsTicketFull());
		}

		[Fact]
		public void UnlimitedHeartsLetAPlayerWithNoTicketPlay()
		{
			TestBoot.Boot(level: 4);
			UserInfo user = UserInfoManager.UserInfo;
			user.lastPlayTime = DateTime.Now.ToFileTime();
			user.Ticket = 0;
			// As a bought sale pack gives them.
			RewardManager.inst.GiveRewards(new List<Reward> { new Reward { RewardType = RewardType.unlimitedHeart, Value = 3600 } });

			GameHost.Wait(1f);
			GameHost.Tap("BriefPopup(Clone)/TransformNode/ButtonPlay/Anim/Sprite");
			GameHost.Wait(5f);

			// With no ticket but unlimited hearts, Play still loads the game screen, and the
			// ticket count stays at 0.
			Assert.Equal("GameScreen", SceneManager.inst.currentSceneName);
			Assert.Equal(0, user.ticket);
		}

		[Fact]
		public void AHighScoreAndItsStarsAreStoredAndTheNextLevelUnlocked()
		{
			TestBoot.Boot();
			// With targets 100, 200 and 300, a score of 250 passes two of them, which gives the 2
			// stars checked after the restart.
			Main.inst.currentLevelData = new LevelData { id = 1, scoreTarget = new List<int> { 100, 200, 300 } };
			UserInfo user = UserInfoManager.UserInfo;
			user.levelId = 1;

			// As GameSceeneManager.processWinLevel keeps a won level.
			Assert.True(user.SetLevelHiscore(user.levelId, 250));
			Assert.False(user.SetLevelHiscore(user.levelId, 120));
			if (!user.GetLevelUnlocked(user.levelId + 1))
				user.SetLevelUnlocked(user.levelId + 1, true);
			UserInfoManager.Save();

			Restart();
			Assert.Equal(250, UserInfoManager.UserInfo.GetLevelHighScore(1));
			Assert.Equal(2, UserInfoManager.UserInfo.GetLevelStar(1));
			// Only level 2 was unlocked, so it is the last unlocked level and level 3 stays
			// locked.
			Assert.Equal(2, UserInfoManager.UserInfo.GetLastUnlockedLevel());
			Assert.True(UserInfoManager.UserInfo.GetLevelUnlocked(2));
			Assert.False(UserInfoManager.UserInfo.GetLevelUnlocked(3));
		}

		[Fact]
		public void ASeasonalLevelGetsItsRewardAfterTheRegularLevelOfItsNumber()
		{
			TestBoot.Boot();
			// As GameSceeneManager.processWinLevel redeems the first finish of regular level 1.
			RewardManager.inst.RedeemReward(ActionType.FIRST_FINISH_LEVEL, 1);
			// Gold is read after the regular reward so that only the event's 4 gold shows in the
			// difference.
			int gold = UserInfoManager.UserInfo.gold;
			// The player is on the map of a running seasonal event.
			SeasonalEventManager.GetInstance().CurrentSeasonalEvent = new SpecialEventConfigData { EventName = "Spring", StartDate = DateTime.UtcNow.AddDays(-1), EndDate = DateTime.UtcNow.AddDays(1), SceneName = SceneManager.inst.currentSceneName };
			try
			{
				// As processWinLevel redeems the event's level 1 with its reward pack.
				Assert.True(RewardManager.inst.RedeemReward(ActionType.FIRST_FINISH_LEVEL, 1, new List<Reward> { new Reward { RewardType = RewardType.GOLD, Value = 4 } }));
				// A second redeem of the event level returns false and pays nothing, so gold rises
				// by 4 once.
				Assert.False(RewardManager.inst.RedeemReward(ActionType.FIRST_FINISH_LEVEL, 1, new List<Reward> { new Reward { RewardType = RewardType.GOLD, Value = 4 } }));
				Assert.Equal(gold + 4, UserInfoManager.UserInfo.gold);
			}
			finally
			{
				// Cleared in finally so that no later test sees a running event.
				SeasonalEventManager.GetInstance().CurrentSeasonalEvent = null;
			}
		}

		[Fact]
		public void AGiftAddedIsUsedOnce()
		{
			TestBoot.Boot();
			// Gifts are keyed by the booster's string from BoosterDict.
			string slasher = BoosterData.BoosterDict[BoosterTypeDef.RemoveOneFruit];
			ServerUserManager.inst.giftManager.AddGift(slasher, null, 1);

			Restart();
			Assert.Equal(1, ServerUserManager.inst.giftManager.GetGiftCount(slasher));
			Assert.True(ServerUserManager.inst.giftManager.UseGift(slasher, null, 1));
			// UseGift returns true while stock remains and false at zero, and the count of 0
			// survives the next restart.
			Assert.False(ServerUserManager.inst.giftManager.UseGift(slasher, null, 1));
			Restart();
			Assert.Equal(0, ServerUserManager.inst.giftManager.GetGiftCount(slasher));
		}

		[Fact]
		public void AnInGameBoosterTakesAGiftBeforeGold()
		{
			TestBoot.Boot();
			int gold = UserInfoManager.UserInfo.gold;
			int cost = BoosterManager.inst.GetBooster(BoosterTypeDef.RemoveOneFruit).Cost;
			ServerUserManager.inst.giftManager.AddGift(BoosterData.BoosterDict[BoosterTypeDef.RemoveOneFruit], null, 1);
			List<bool> results = new List<bool>();

			// The first use takes the gift and leaves gold alone; the second, with no gift left,
			// charges the booster's Cost. Both uses report true.
			BoosterManager.inst.UseInGameBooster(BoosterTypeDef.RemoveOneFruit, results.Add, new LevelData { id = 9 });
			Assert.Equal(gold, UserInfoManager.UserInfo.gold);
			BoosterManager.inst.UseInGameBooster(BoosterTypeDef.RemoveOneFruit, results.Add, new LevelData { id = 9 });
			Assert.Equal(gold - cost, UserInfoManager.UserInfo.gold);

			Assert.Equal(new[] { true, true }, results);
		}

		[Fact]
		public void APurchaseIsUnpaidUnlessTheTestPaysIt()
		{
			TestBoot.Boot();
			int gold = UserInfoManager.UserInfo.gold;
			PurchaseService.PurchaseOptions options = new PurchaseService.PurchaseOptions { automaticProvision = true, channel = PurchaseService.PurchaseChannel.GoldStore };
			List<PurchaseService.PurchaseStatus> answers = new List<PurchaseService.PurchaseStatus>();

			PurchaseService.Instance.PurchaseItem("hard.currency.15", options, data => answers.Add(data.status));
			// With no payment prepared the purchase fails and gold is unchanged.
			Assert.Equal(gold, UserInfoManager.UserInfo.gold);

			BillingStore.PayNextPurchaseForTest();
			PurchaseService.Instance.PurchaseItem("hard.currency.15", options, data => answers.Add(data.status));
			int pack = PurchaseService.Instance.GetPurchaser().LocalProductDictionary["hard.currency.15"].Quantity;
			// Once paid, provision adds the product's local Quantity to gold.
			Assert.Equal(gold + pack, UserInfoManager.UserInfo.gold);

			// Answers come in call order: Failure for the unpaid try, then the success status.
			Assert.Equal(new[] { PurchaseService.PurchaseStatus.Failure, PurchaseService.PurchaseStatus.Succcess }, answers);
		}
	}
}
