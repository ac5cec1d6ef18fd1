using Host;
using UnityEngine;
using v1;
using Xunit;

namespace Game.Tests
{
	public class PopupTests
	{
		[Fact]
		public void PopupTextSetThroughLocalizationShowsInDump()
		{
			TestBoot.Boot();
			PopupManager.inst.SpawnPopup(POPUP_TYPE.ServerDownPopup);
			GameHost.Wait(1f);
			string dump = GameHost.Dump();
			Assert.Contains("LevelSelect/ServerDownPopup(Clone)/TransformNode/Title  tk2dTextMesh text=\"" + Localization.res.ServerDownTitle.ToUpper() + "\"", dump);
			Assert.Contains("ButtonOK/Anim/Text  tk2dTextMesh text=\"" + Localization.res.Retry.ToUpper() + "\"", dump);
		}

		[Fact]
		public void OnePopupOfATypeUntilItHasClosed()
		{
			TestBoot.Boot();
			BasePopup popup = PopupManager.inst.SpawnPopup(POPUP_TYPE.ServerDownPopup);
			Assert.Null(PopupManager.inst.SpawnPopup(POPUP_TYPE.ServerDownPopup));
			GameHost.Wait(1f);

			PopupManager.inst.DespawnPopup(popup);
			PopupManager.inst.DespawnPopup(popup);
			GameHost.Wait(1f);
			Assert.True(popup == null);
			Assert.False(PopupManager.inst.AreActivePopups());
			Assert.NotNull(PopupManager.inst.SpawnPopup(POPUP_TYPE.ServerDownPopup));
		}

		[Fact]
		public void AnErrorShownForAFailedRequestClosesWithTheBackKey()
		{
			TestBoot.Boot();
			BasePopup popup = PopupManager.inst.SpawnPopup(POPUP_TYPE.ErrorPopup, "No answer");
			GameHost.Wait(1f);
			Assert.Contains("ErrorPopup(Clone)/TransformNode/Text  tk2dTextMesh text=\"No answer\"", GameHost.Dump());

			GameHost.Run("key Escape", System.IO.TextWriter.Null);
			GameHost.Wait(1f);
			Assert.True(popup == null);
			Assert.False(PopupManager.inst.AreActivePopups());
		}
	}
}
