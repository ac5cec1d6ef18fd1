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
			// Time.time has to grow over the waited second, which shows frames are being stepped.
			GameHost.Wait(1f);
			Assert.True(Time.time > before);
			Assert.NotNull(Main.inst);
			Assert.Equal(Main.FIRST_SCENE, SceneManager.inst.currentSceneName);
			Assert.NotNull(SceneManager.inst.currentScene);
			Assert.Contains(Main.FIRST_SCENE, GameHost.Dump());
		}

		[Fact]
		public void ALoadingScreensTipsPanelShowsItsShippedTip()
		{
			TestBoot.Boot();
			// As the loading scene carries the panel and asks for level 1's tip.
			System.IO.StringWriter output = new System.IO.StringWriter();
			foreach (string line in new[] { "add Loading AdsLoaderManager", "wait 0.1", "send Loading InitializeAds 1 Loading -", "send Loading IsShowTipOfTheDay 1", "send Loading IsShowTipOfTheDay 2" })
				GameHost.Run(line, output);
			// The two IsShowTipOfTheDay replies, for 1 then 2, in that order. Carriage returns are
			// removed so the match holds on Windows line ends.
			Assert.Equal("True\nFalse\n", output.ToString().Replace("\r", ""));
			Assert.Contains("Loading/ContentGrp/Ads/TopPlank/Text  tk2dTextMesh text=\"TIP OF THE DAY\"", GameHost.Dump());
		}
	}
}
