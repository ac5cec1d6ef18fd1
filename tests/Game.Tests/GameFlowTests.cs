using Host;
using UnityEngine;
using v1;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// A level played as the program joins it: the map opens the level's brief, Play loads the game
	/// screen, and the game's end is kept with the player's data.
	/// </summary>
	public class GameFlowTests
	{
		// A moves level without a tutorial.
		private const int Level = 4;

		private static void PlayFromTheBrief()
		{
			TestBoot.Boot(level: Level);
			GameHost.Wait(1f);
			GameHost.Tap("BriefPopup(Clone)/TransformNode/ButtonPlay/Anim/Sprite");
			GameHost.Wait(5f);
		}

		[Fact]
		public void PlayFromTheBriefSpendsATicketAndStartsTheLevel()
		{
			int tickets = 0;
			TestBoot.Boot(level: Level);
			tickets = UserInfoManager.UserInfo.Ticket;
			GameHost.Wait(1f);
			GameHost.Tap("BriefPopup(Clone)/TransformNode/ButtonPlay/Anim/Sprite");
			GameHost.Wait(5f);

			Assert.Equal("GameScreen", SceneManager.inst.currentSceneName);
			Assert.Equal(tickets - 1, UserInfoManager.UserInfo.Ticket);
			Assert.True(GameSceeneManager.IsRunning);
			Assert.Contains("Gauge1/Text  tk2dTextMesh text=\"" + Main.inst.currentLevelData.objConfig + "\"", GameHost.Dump());
		}

		[Fact]
		public void AWonLevelKeepsItsScoreAndUnlocksTheNext()
		{
			PlayFromTheBrief();
			Assert.False(UserInfoManager.UserInfo.GetLevelUnlocked(Level + 1));

			// The editor's win key.
			GameHost.Run("key W", System.IO.TextWriter.Null);
			GameHost.Wait(3f);

			UserInfoManager.Load();
			Assert.True(UserInfoManager.UserInfo.GetLevelUnlocked(Level + 1));
			Assert.Equal(GameSceeneManager.boardManager.Score, UserInfoManager.UserInfo.GetLevelHighScore(Level));
		}
	}
}
