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
			v1.AdsLoaderManager loader = new GameObject("Loading").AddComponent<v1.AdsLoaderManager>();
			GameHost.Frames(1);
			Assert.True(loader.IsShowTipOfTheDay(1));
			Assert.False(loader.IsShowTipOfTheDay(2));
		}
	}
}
