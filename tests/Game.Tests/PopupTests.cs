/*
 * Opens popups through the popup manager and the host's key, tap and popup commands, then checks
 * the result by searching the host's text dump of the scene for node paths and text values. Each
 * test boots fresh and waits a second of game time before reading the dump or the manager's state,
 * so popups have finished opening or closing. Localized expected texts are uppercased before
 * matching, while the error popup's free text is matched as given.
 */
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
			// While a popup of a type is open, a second spawn of that type returns null instead of
			// a new popup.
			Assert.Null(PopupManager.inst.SpawnPopup(POPUP_TYPE.ServerDownPopup));
			GameHost.Wait(1f);

			PopupManager.inst.DespawnPopup(popup);
			// Despawning the same popup a second time must not throw, or the test fails here.
			PopupManager.inst.DespawnPopup(popup);
			GameHost.Wait(1f);
			// Checked with == rather than Assert.Null, so the popup's own equality operator
			// decides whether it counts as gone.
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

			// The Escape key closes the error popup; TextWriter.Null discards the command's
			// output.
			GameHost.Run("key Escape", System.IO.TextWriter.Null);
			GameHost.Wait(1f);
			Assert.True(popup == null);
			Assert.False(PopupManager.inst.AreActivePopups());
		}

		/// <summary>
		/// Shows the popup's text, then taps its button and checks that it has closed.
		/// </summary>
		private static void ShownAndClosed(string popup, string text, string button)
		{
			GameHost.Wait(1f);
			Assert.Contains(popup + "(Clone)/TransformNode/Text  tk2dTextMesh text=\"" + text.ToUpper() + "\"", GameHost.Dump());
			GameHost.Tap(popup + "(Clone)/TransformNode/" + button + "/Anim/Sprite");
			GameHost.Wait(1f);
			// A null result means the popup's clone is no longer active, so the button tap closed
			// it.
			Assert.Null(GameHost.FindActive(popup + "(Clone)"));
		}

		[Fact]
		public void ThePopupsOpenedByNameShowTheirOwnClassesTextsAndClose()
		{
			// The menu key on a brief: how to play the level.
			TestBoot.Boot(level: 4);
			GameHost.Wait(1f);
			GameHost.Run("key Menu", System.IO.TextWriter.Null);
			ShownAndClosed("InfoPopup", BriefMessagePopup.ObjectiveText(Main.inst.currentLevelData), "ButtonClose");
			// Closing the info popup must leave the game in the briefing scene.
			Assert.Equal(SceneStateManager.SceneStateType.BriefingScene, SceneStateManager.CurrentScene);

			// The privacy policy's back opens the credits.
			GameHost.Run("popup PrivacyPolicyPopup", System.IO.TextWriter.Null);
			GameHost.Wait(1f);
			// Back on the privacy policy opens the credits, which ShownAndClosed then checks.
			GameHost.Tap("PrivacyPolicyPopup(Clone)/TransformNode/Plank/ButtonBack/Anim/Sprite");
			ShownAndClosed("CreditsPopup", Localization.res.GameDevelopByLorriRix, "ButtonBack");

			GameHost.Run("popup ComingSoonPopup", System.IO.TextWriter.Null);
			ShownAndClosed("ComingSoonPopup", Localization.res.ComingSoonBody, "ButtonClose");

			// The server the user set down for maintenance, then refusing this version: the login's answers.
			string settings = System.IO.Path.Combine(TestBoot.DataFolder, "server.json");
			// With this file in the data folder, the next connect shows the maintenance popup. Its
			// time line reads the uppercased label followed by ": 10 min".
			System.IO.File.WriteAllText(settings, "{\"maintenance\": \"10 min\"}");
			GameHost.Tap("ButtonConnect");
			// The login answer arrives later, so WaitFor polls until the popup appears.
			TestBoot.WaitFor(() => GameHost.FindActive("MaintenancePopup(Clone)") != null);
			GameHost.Wait(1f);
			Assert.Contains("MaintenancePopup(Clone)/TransformNode/Time  tk2dTextMesh text=\"" + Localization.res.MaintenanceRemainingTime.ToUpper() + ": 10 min\"", GameHost.Dump());
			ShownAndClosed("MaintenancePopup", Localization.res.MaintenanceModeText, "ButtonOK");
			// A minimum version of 99.0 makes the next connect show the force-update popup
			// instead.
			System.IO.File.WriteAllText(settings, "{\"minimumVersion\": \"99.0\"}");
			GameHost.Tap("ButtonConnect");
			TestBoot.WaitFor(() => GameHost.FindActive("ForceUpdatePopup(Clone)") != null);
			Assert.NotNull(GameHost.FindActive("ForceUpdatePopup(Clone)"));
		}
	}
}
