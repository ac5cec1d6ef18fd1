using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Host;
using v1;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The map (LevelSelect): taps go to the newest popup, and the automatic popups it shows on
	/// opening follow their rules and priority.
	/// </summary>
	public class MapTests
	{
		/// <summary>
		/// A player past level 16 (the daily reward's first level) opening the game again.
		/// </summary>
		private static void ReopenPastLevel16(Action setup)
		{
			TestBoot.Boot();
			UserInfoManager.UserInfo.SetLevelUnlocked(16, true);
			UserInfoManager.Save();
			setup();
			TestBoot.Boot(clean: false);
			GameHost.Wait(1f);
		}

		/// <summary>
		/// Plays the level from its brief (with the moves given), wins it (the editor's key) and
		/// goes back to the map.
		/// </summary>
		internal static void WinAndGoBackToTheMap(Action play = null)
		{
			GameHost.Wait(1f);
			GameHost.Tap("BriefPopup(Clone)/TransformNode/ButtonPlay/Anim/Sprite");
			GameHost.Wait(5f);
			play?.Invoke();
			GameHost.Run("key W", TextWriter.Null);
			GameHost.Wait(4f);
			GameHost.Tap("WinPopup(Clone)/TransformNode/ButtonNext/Anim/Sprite");
			GameHost.Wait(3f);
		}

		private static void LastFreeSpin(DateTime when)
		{
			PersistentStorage.SetString(DailyRewardController.LAST_FREE_SPIN_KEY, when.ToString("o", CultureInfo.InvariantCulture));
		}

		[Fact]
		public void TheMapGivesATapOnlyToTheNewestPopup()
		{
			TestBoot.Boot(level: 4);
			GameHost.Wait(1f);
			PopupManager.inst.SpawnPopup(POPUP_TYPE.ShopPopup);
			GameHost.Wait(1f);

			// The brief under the shop does not take the tap.
			GameHost.Tap("BriefPopup(Clone)/TransformNode/ButtonClose/Anim/Sprite");
			GameHost.Wait(1f);
			Assert.NotNull(GameHost.FindActive("BriefPopup(Clone)"));

			GameHost.Tap("ShopPopup(Clone)/TransformNode/ButtonClose/Anim/Sprite");
			GameHost.Wait(1f);
			GameHost.Tap("BriefPopup(Clone)/TransformNode/ButtonClose/Anim/Sprite");
			GameHost.Wait(1f);
			Assert.Null(GameHost.FindActive("ShopPopup(Clone)"));
			Assert.Null(GameHost.FindActive("BriefPopup(Clone)"));
		}

		[Fact]
		public void TheDailyRewardOpensOnTheMapOnlyAfterItsCooldown()
		{
			ReopenPastLevel16(() => LastFreeSpin(DateTime.UtcNow.AddHours(-1)));
			Assert.Null(GameHost.FindActive("RoulettePopup(Clone)"));

			ReopenPastLevel16(() => LastFreeSpin(DateTime.UtcNow.AddDays(-2)));
			Assert.NotNull(GameHost.FindActive("RoulettePopup(Clone)"));

			// Last shown while the device wrote its dates day first.
			ReopenPastLevel16(() =>
			{
				LastFreeSpin(DateTime.UtcNow.AddDays(-2));
				UnityEngine.PlayerPrefs.SetString("LastShowedDailyReward", "28.11.2026 10:00:00");
				UnityEngine.PlayerPrefs.Save();
			});
			Assert.NotNull(GameHost.FindActive("RoulettePopup(Clone)"));
		}

		[Fact]
		public void ASalePackOnOfferComesBeforeTheDailyReward()
		{
			SalePack pack = new SalePack("MapTestPack", "jc.hardcurrency.15", new List<Reward> { new Reward { RewardType = RewardType.GOLD, Value = 15 } }, 0, true);
			pack.AutomaticPopupMaximumTimesShown = 1;
			try
			{
				ReopenPastLevel16(() => SalePackController.AddPack(pack));
				Assert.NotNull(GameHost.FindActive("StarterPackPopup(Clone)"));
				Assert.Null(GameHost.FindActive("RoulettePopup(Clone)"));
			}
			finally
			{
				// The offer list lives as long as the process: no other test is offered the pack.
				pack.AutomaticPopupMaximumTimesShown = 0;
			}
		}

		[Fact]
		public void TheChaptersLastLevelUnlocksItsGateAndPassportsBoughtWithGoldOpenTheNextChapter()
		{
			// Level 5 ends the first chapter; its first win gives 5 gold, enough for the passports.
			TestBoot.Boot(level: 5);
			WinAndGoBackToTheMap();
			Assert.True(UserInfoManager.UserInfo.GetLevelUnlocked(10001));
			Assert.False(UserInfoManager.UserInfo.GetLevelUnlocked(6));

			// A tap on the gate.
			GameHost.Run("popup AskPassportPopup", TextWriter.Null);
			GameHost.Wait(1f);
			int gold = UserInfoManager.UserInfo.gold;
			GameHost.Tap("AskPassportPopup(Clone)/TransformNode/ButtonBuy/Anim/Sprite");
			GameHost.Wait(1f);

			Assert.Equal(gold - GameConfig.inst.PassportSale[0], UserInfoManager.UserInfo.gold);
			Assert.True(UserInfoManager.UserInfo.GetLevelUnlocked(6));
			Assert.Equal(6, Main.inst.currentLevelData.id);
			string dump = GameHost.Dump();
			Assert.Contains("BriefPopup(Clone)/TransformNode/Title  tk2dTextMesh text=\"LEVEL 6\"", dump);
			Assert.Contains("ShareEventPopup(Clone)/TransformNode/Text  tk2dTextMesh text=\"" + Localization.res.ShareEventPopupText1.ToUpper() + "\"", dump);
		}

		[Fact]
		public void TheGateLevelLostAndRetriedCountsTheRetryAndReopensItsBrief()
		{
			TestBoot.Boot(level: 5);
			WinAndGoBackToTheMap();
			// The gate is now the map's level: a tap on it.
			GameHost.Run("level 10001", TextWriter.Null);
			GameHost.Wait(1f);
			GameHost.Tap("BriefPopup(Clone)/TransformNode/ButtonPlay/Anim/Sprite");
			GameHost.Wait(5f);
			GameHost.Run("key L", TextWriter.Null);
			GameHost.Wait(3f);
			GameHost.Tap("FailConfirmPopup(Clone)/TransformNode/Panel1/ButtonEnd/Anim/Sprite");
			GameHost.Wait(6f);
			int retries = JCGenericEvents.Inst().UserFurthestLevelRetry;

			GameHost.Tap("FailPopup(Clone)/TransformNode/ButtonRetry/Anim/Sprite");
			GameHost.Wait(1f);
			Assert.Equal(retries + 1, JCGenericEvents.Inst().UserFurthestLevelRetry);
			Assert.Equal(10001, Main.inst.currentLevelData.id);
			Assert.NotNull(GameHost.FindActive("GameScreen/BriefPopup(Clone)"));
		}

		[Fact]
		public void TheLevelsTheRateUsAndSupportDataNameOpenTheirPromptsWhenUnlocked()
		{
			// The support prompt's first level (5) is the boot object's, as its scene gives it.
			TestBoot.Boot();
			PersistentStorage.SetInt("RateUsLevel", 5);
			TestBoot.Boot(clean: false, level: 4);
			WinAndGoBackToTheMap();

			Assert.NotNull(GameHost.FindActive("RateUsPopup(Clone)"));
			Assert.Contains("SupportFriendPopup(Clone)/TransformNode/Title  tk2dTextMesh text=\"" + Localization.res.SupportFriendsTitle.ToUpper() + "\"", GameHost.Dump());
		}

		[Fact]
		public void TheMenuKeyOpensTheOptionsWhoseMusicSwitchSurvivesARestart()
		{
			const string options = "OptionPopup(Clone)/TransformNode/";
			TestBoot.Boot();
			GameHost.Wait(1f);
			GameHost.Run("key Menu", TextWriter.Null);
			GameHost.Wait(1f);
			Assert.Contains(options + "Title  tk2dTextMesh text=\"OPTIONS\"", GameHost.Dump());
			Assert.Contains(options + "ButtonQuit/Anim/Text  tk2dTextMesh text=\"LEAVE MAP\"", GameHost.Dump());
			GameHost.Tap(options + "Music/Switch/Anim/Sprite");
			GameHost.Wait(1f);

			TestBoot.Boot(clean: false);
			GameHost.Wait(1f);
			GameHost.Run("key Menu", TextWriter.Null);
			GameHost.Wait(1f);
			string dump = GameHost.Dump();
			Assert.Contains(options + "Music/Switch/Anim/Text  tk2dTextMesh text=\"OFF\"", dump);
			Assert.Contains(options + "Sound/Switch/Anim/Text  tk2dTextMesh text=\"ON\"", dump);
			Assert.False(AudioManager.inst.MusicOn);
		}
	}
}
