using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BootTests
	{
		[Fact]
		public void BootLoadsTheFirstSceneAndFramesAdvance()
		{
			TestBoot.Boot();
			float before = Time.time;
			GameHost.Wait(1f);
			Assert.True(Time.time > before);
			Assert.NotNull(Main.inst);
			Assert.Equal(Main.FIRST_SCENE, SceneManager.inst.currentSceneName);
			Assert.NotNull(SceneManager.inst.currentScene);
			Assert.Contains(Main.FIRST_SCENE, GameHost.Dump());
		}

		[Fact]
		public void ALoadingScreensTipsPanelLoadsItsShippedSettings()
		{
			TestBoot.Boot();
			// As the loading scene carries it.
			GameHost.Run("add Loading AdsLoaderManager", System.IO.TextWriter.Null);
			GameHost.Frames(1);
			Assert.True(v1.AdsLoaderManager.inst.IsShowTipOfTheDay(1));
			Assert.False(v1.AdsLoaderManager.inst.IsShowTipOfTheDay(2));
		}
	}
}
