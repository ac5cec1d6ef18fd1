/*
 * Drives the booted game through the host, one frame-timed step at a time, to check the store
 * popup: gold and the get-gold event come only from a paid purchase, and the escape key closes the
 * popup and answers its caller.
 */
using System.Linq;
using Billing;
using Host;
using v1;
using Xunit;

namespace Game.Tests
{
	public class StoreTests
	{
		[Fact]
		public void AGoldPackBoughtInTheStoreIsUnpaidUntilTheStorePays()
		{
			TestBoot.Boot();
			PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.StorePopup, "NoTicket", null);
			GameHost.Wait(1f);
			int gold = UserInfoManager.UserInfo.gold;
			const string buy = "StorePopup(Clone)/TransformNode/SlotGrp/GoldStoreSlot(Clone)/buyButton/Anim/Sprite";

			// Counting first lets the checks skip events logged before these taps.
			int logged = AnalyticsEventUtility.LoggedEvents.Count;

			GameHost.Tap(buy);
			GameHost.Wait(1f);
			Assert.Equal(gold, UserInfoManager.UserInfo.gold);
			Assert.DoesNotContain(AnalyticsEventUtility.LoggedEvents.Skip(logged), e => e.Key == "203_GetGold");

			// Only the next purchase is paid, so across both taps exactly one get-gold event
			// should appear.
			BillingStore.PayNextPurchaseForTest();
			GameHost.Tap(buy);
			GameHost.Wait(1f);
			Assert.True(UserInfoManager.UserInfo.gold > gold);
			Assert.Single(AnalyticsEventUtility.LoggedEvents.Skip(logged), e => e.Key == "203_GetGold");
		}

		[Fact]
		public void TheBackKeyClosesTheStoreAndAnswersItsCaller()
		{
			TestBoot.Boot();
			string answer = null;
			PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.StorePopup, "NoTicket", a => answer = a);
			GameHost.Wait(1f);

			GameHost.Run("key Escape", System.IO.TextWriter.Null);
			GameHost.Wait(1f);
			Assert.Equal("NoTicket", answer);
			Assert.False(PopupManager.inst.AreActivePopups());
		}
	}
}
