using System;
using System.Collections.Generic;
using Host;
using UnityEngine;
using v1;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Campaign replies, shop offers, remote config and the weekend event, as the game applies
	/// and reads them.
	/// </summary>
	public class StoreConfigTests
	{
		private const string Slot = "StorePopup(Clone)/TransformNode/SlotGrp/GoldStoreSlot(Clone)/";

		// A campaign reply as the campaign service sends it, applied as RequestCampaign applies it.
		private static CampaignResponse Reply(string parameters)
		{
			return CampaignController.Apply(DecisionPoint.outOfHearts.ToString(), null, "{\"parameters\":{" + parameters + "}}");
		}

		// As the game asks when the player runs out of hearts; returns once the reply is applied.
		private static void Campaign()
		{
			CampaignResponse last = CampaignController.LastResponse;
			CampaignController.RequestCampaign(DecisionPoint.outOfHearts);
			TestBoot.WaitFor(() => CampaignController.LastResponse != last);
		}

		private static string OpenStore()
		{
			PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.StorePopup, "NoTicket", null);
			GameHost.Wait(1f);
			return GameHost.Dump();
		}


		private static int Count(string dump, string text)
		{
			return (dump.Length - dump.Replace(text, "").Length) / text.Length;
		}

		private static void SetResources(Dictionary<string, Dictionary<string, string>> resources)
		{
			SwrvePluginHelper.GetInstance().UpdateResources(resources);
		}

		[Fact]
		public void CampaignRepliesChangeTheHeartPriceRegisterASalePackAndReplaceAPack()
		{
			// The user's campaign reply for the game's ask when out of hearts: a new price.
			TestBoot.Boot(true, 0, ("campaigns/outOfHearts.json", "{\"parameters\":{\"responseType\":\"GoldPriceChange\",\"goldPriceChangeItem\":\"HeartRefill\",\"goldPrice\":3}}"));
			int price = GameConfig.inst.HeartRefillPrice;
			try
			{
				Campaign();
				Assert.IsType<GoldPriceChangeResponse>(CampaignController.LastResponse);
				Assert.IsType<SalePackResponse>(Reply("\"responseType\":\"SalePack\",\"packID\":\"TestPack\",\"productID\":\"jc.hardcurrency.15\",\"unlimitedHeartDuration\":3600,\"tntAmount\":2,\"goldAmount\":10,\"automaticPopupMaximumTimesShown\":0"));
				Assert.IsType<GoldStoreReplacementResponse>(Reply("\"responseType\":\"GoldStoreReplacement\",\"productIDList\":\"hard.currency.new\",\"oldProductIDList\":\"hard.currency.15\",\"urlList\":\"null\""));

				PopupManager.inst.SpawnPopup(POPUP_TYPE.NoTicketPopup);
				GameHost.Wait(1f);
				Assert.Contains("NoTicketPopup(Clone)/TransformNode/ButtonBuy/Anim/Price  tk2dTextMesh text=\"3\"", GameHost.Dump());

				// Registered, but never offered on the map (so the other tests' maps stay clear).
				SalePack pack = SalePackController.Packs.Find(p => p.PackID == "TestPack");
				Assert.Equal("jc.hardcurrency.15", pack.ProductID);
				Assert.Equal(3600, pack.UnlimitedHeartDuration);
				Assert.Equal(2, pack.Rewards.Count);
				Assert.Equal(0, pack.AutomaticPopupMaximumTimesShown);

				// The new pack (20 gold) in the old one's place, its 15 gold struck through.
				string store = OpenStore();
				Assert.Contains(Slot + "amountTextMesh  tk2dTextMesh text=\"20\"", store);
				Assert.Contains(Slot + "crossedAmountTextMesh  tk2dTextMesh text=\"15\"", store);
			}
			finally
			{
				GameConfig.ChangeHeartRefillPrice(price);
			}
		}

		[Fact]
		public void NoCampaignOrAReplyThatFailsAppliesNothing()
		{
			TestBoot.Boot();
			int price = GameConfig.inst.HeartRefillPrice;

			// The server has no campaign for the decision point: the reply has none.
			Campaign();
			Assert.Empty(((GameParametersResponse)CampaignController.LastResponse).Parameters);

			Assert.IsType<ErrorCampaignResponse>(CampaignController.Apply("outOfHearts", null, "not json"));
			Assert.IsType<GameParametersResponse>(Reply("\"responseType\":\"NoSuchReply\""));
			Reply("\"responseType\":\"GoldPriceChange\",\"goldPriceChangeItem\":\"HeartRefill\"");
			Assert.Equal(price, GameConfig.inst.HeartRefillPrice);

			// A second replacement of the 40-gold pack takes the first one's place: the 15-gold
			// pack shows with the old price struck through, the 20-gold one nowhere.
			Reply("\"responseType\":\"GoldStoreReplacement\",\"productIDList\":\"hard.currency.new\",\"oldProductIDList\":\"hard.currency.40\"");
			Reply("\"responseType\":\"GoldStoreReplacement\",\"productIDList\":\"jc.hardcurrency.15\",\"oldProductIDList\":\"hard.currency.40\"");
			string store = OpenStore();
			Assert.Contains(Slot + "crossedPriceTextMesh  tk2dTextMesh text=\"$6.99\"", store);
			Assert.DoesNotContain(Slot + "amountTextMesh  tk2dTextMesh text=\"20\"", store);
		}

		[Fact]
		public void ATimedShopOfferShowsInTheStoreUntilItsEndDate()
		{
			TestBoot.Boot();
			DateTime end = DateTime.UtcNow.Date.AddDays(2);
			Reply("\"responseType\":\"ShopOfferDiscount\",\"saleEndDate\":\"" + end.ToString("dd-MM-yyyy") + "\",\"productID\":\"jc.hardcurrency.15\",\"oldProductID\":\"hard.currency.15\",\"buttonColor\":\"green\"");
			Reply("\"responseType\":\"ShopOfferDiscount\",\"saleEndDate\":\"" + DateTime.UtcNow.Date.ToString("dd-MM-yyyy") + "\",\"productID\":\"hard.currency.new\"");
			try
			{
				// Only the running offer shows, counting down from one day and some hours.
				string store = OpenStore();
				Assert.Equal(1, Count(store, Slot + "Timer"));
				Assert.Contains(Slot + "Timer  tk2dTextMesh text=\"1D ", store);

				// The server clock passes the end date: the offer leaves the store.
				GoogleTime.LocalGoogleTime = end.AddMinutes(1);
				GameHost.Frames(2);
				Assert.Equal(0, Count(GameHost.Dump(), Slot + "Timer"));
			}
			finally
			{
				GoogleTime.LocalGoogleTime = null;
			}
		}

		[Fact]
		public void RemoteConfigChangesTheVideoAdLimitsAndFallsBackToTheBundledOnes()
		{
			TestBoot.Boot();
			VideoAdsController ads = VideoAdsController.GetInstance();
			Assert.True(ads.IsVideoAdReady("FailPopup", "0"));
			Assert.False(ads.IsVideoAdReady("DailyRewardPopup", "0"));
			try
			{
				SetResources(new Dictionary<string, Dictionary<string, string>>
				{
					{ "VideoAdControlConfig_V1", new Dictionary<string, string> { { "SlotCount", "2" }, { "TotalTriggerAmountPerday", "5" }, { "Slot1", "Fail" }, { "Slot2", "Daily" } } },
					{ "Fail", VideoSlot("FailPopup", "0") },
					{ "Daily", VideoSlot("DailyRewardPopup", "3") },
					// A store slot and a special event's level rewards that name resources the server does not give.
					{ "DynamicShopConfig_V1", new Dictionary<string, string> { { "IsActive", "True" }, { "SlotCount", "1" }, { "Slot1", "NoOffer" } } },
					{ "SpecialEvenConfig_V6", new Dictionary<string, string> { { "VersionID", "6" }, { "SpecialEvenData_1", "Summer" } } },
					{ "Summer", new Dictionary<string, string> { { "EventID", "1" }, { "EventName", "Summer" }, { "IconName", "Sun" }, { "StartEventAfterLevelID", "4" }, { "SceneName", "Summer" },
						{ "StartDate", "01-06-2025" }, { "EndDate", "04-06-2025" }, { "SpecialEventConfig", "NoLevels" } } },
				});
				Assert.False(ads.IsVideoAdReady("FailPopup", "0"));
				Assert.True(ads.IsVideoAdReady("DailyRewardPopup", "0"));
			}
			finally
			{
				SetResources(new Dictionary<string, Dictionary<string, string>>());
			}
			Assert.True(ads.IsVideoAdReady("FailPopup", "0"));
			Assert.False(ads.IsVideoAdReady("DailyRewardPopup", "0"));
		}

		private static Dictionary<string, string> VideoSlot(string trigger, string perDay)
		{
			return new Dictionary<string, string> { { "Name", trigger }, { "CooldownTime", "1" }, { "Reward", "DailyRandomReward" }, { "IsRepeatable", "true" }, { "ShowAmountPerday", perDay }, { "TriggerPoint", trigger } };
		}

		[Fact]
		public void AWeekendEventFromRemoteConfigStartsFromItsGateAndGivesItsPackWhenCompleted()
		{
			// The remote resources the user gives, which the remote-config SDK delivers at boot.
			TestBoot.Boot(true, 4, ("remote-config.json", "{\"WeekendEvenConfig_V1\": {\"AvaliableRewardList\": \"Pack11\", \"CooldownDuration\": \"2\", \"IgnoreLevelList\": \"1,2,4\", \"StartEventAfterLevelID\": \"4\", "
				+ "\"StartDate\": \"" + DateTime.UtcNow.AddDays(-1).ToString("dd-MM-yyyy") + "\", \"EndDate\": \"" + DateTime.UtcNow.AddDays(3).ToString("dd-MM-yyyy") + "\"}}"));
			WeekendEventManager weekend = WeekendEventManager.GetInstance();
			try
			{
				// Running, but open only to a player past its start level.
				Assert.False(weekend.IsAvailable());
				for (int id = 2; id <= 5; id++)
					UserInfoManager.UserInfo.SetLevelUnlocked(id, true);
				Assert.True(weekend.IsAvailable());

				// Level 4 won: the map shows no gate of its own; the event's button opens it, whose
				// unlock starts the event on level 3 (1, 2 and 4 are ignored, 5 is not yet won).
				MapTests.WinAndGoBackToTheMap();
				Assert.Null(GameHost.FindActive("WeekendGatePopup(Clone)"));
				GameHost.Run("popup WeekendGatePopup", System.IO.TextWriter.Null);
				GameHost.Wait(1f);
				GameHost.Tap("WeekendGatePopup(Clone)/TransformNode/ButtonUnlock/Anim/Sprite");
				GameHost.Wait(1f);
				Assert.Equal(3, UserInfoManager.UserInfo.levelId);
				GameHost.Tap("BriefPopup(Clone)/TransformNode/ButtonPlay/Anim/Sprite");
				GameHost.Wait(5f);
				GameHost.Run("key W", System.IO.TextWriter.Null);
				GameHost.Wait(3f);

				Assert.True(weekend.IsUserInEvent);
				Assert.Equal(1, weekend.LevelsWon);
				Assert.Equal(0, UserInfoManager.UserInfo.GetLevelHighScore(3));

				// The third won level completes it: its listed pack (Pack11, five swaps) is given.
				GameHost.Tap("WinPopup(Clone)/TransformNode/ButtonNext/Anim/Sprite");
				GameHost.Wait(3f);
				for (int won = 2; won <= WeekendEventManager.LEVELS_TO_WIN; won++)
				{
					GameHost.Run("level 3", System.IO.TextWriter.Null);
					MapTests.WinAndGoBackToTheMap();
				}
				Assert.False(weekend.IsUserInEvent);
				Assert.Equal(5, ServerUserManager.inst.giftManager.GetGiftCount(RewardType.switchTwoFruits.ToString()));
			}
			finally
			{
				weekend.ExitEvent();
				weekend.IsJustComplete = false;
				SetResources(new Dictionary<string, Dictionary<string, string>>());
			}
			Assert.False(weekend.IsAvailable());
		}

		[Fact]
		public void ACollectingContestShowsOnTheMapTheRewardsALevelEarned()
		{
			BoardManager board = BoardTests.Play(4);
			Reply("\"responseType\": \"CollectingContest\", \"eventName\": \"Contest\", \"startSpecialEventAfterLevel\": \"0\", \"specialEventEndDate\": \""
				+ DateTime.UtcNow.AddDays(3).ToString("dd-MM-yyyy") + "\", \"rewardSettings\": \"[{\\\"tierName\\\": \\\"Tier1\\\"}]\"");
			try
			{
				// One cube short of the contest's first reward, then a path of three and the level lost.
				PlayerPrefs.SetInt("CollectingContestCollected_Contest", CollectingContestManager.COLLECT_STEP - 1);
				BoardTests.Draw(BoardTests.FindPath(board, 3));
				GameHost.Run("key L", System.IO.TextWriter.Null);
				GameHost.Wait(3f);
				GameHost.Tap("FailConfirmPopup(Clone)/TransformNode/Panel1/ButtonEnd/Anim/Sprite");
				GameHost.Wait(6f);
				GameHost.Tap("FailPopup(Clone)/TransformNode/ButtonQuit/Anim/Sprite");
				GameHost.Wait(3f);

				Assert.NotEmpty(GameHost.FindActive("DailyChallengePopup(Clone)/summaryRewards0").GetComponent<tk2dSpriteAnimator>().clipName);
				Assert.Empty(CollectingContestManager.GetInstance().GetCurrentReward());
			}
			finally
			{
				CollectingContestManager.GetInstance().CurrentCollectingContestEvent = null;
			}
		}
	}
}
