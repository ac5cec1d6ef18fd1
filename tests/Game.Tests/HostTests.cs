/*
 * Checks the host's own behaviour: time advanced by Wait moves animated objects between frames,
 * and a command on a path with no active object logs an error but returns true, so a run goes on.
 */
using System.IO;
using System.Linq;
using Host;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The host's part of Unity's: the fixed-step FixedUpdate, a scene button's call by name, and
	/// how the dump shows what is drawn.
	/// </summary>
	public class HostTests
	{
		private static string Shown(string path)
		{
			// First throws if no dump line contains the path.
			return GameHost.Dump().Split('\n').First(line => line.Contains(path));
		}

		[Fact]
		public void TheDailyWheelTurnsAcrossFramesWhileItSpins()
		{
			TestBoot.Boot();
			GameHost.Run("send LevelSelect ShowDailyRewardPopup MAP", TextWriter.Null);
			GameHost.Wait(2f);
			const string slot = "RoulettePopup(Clone)/Spinner/RouletteSlot1/Container/RouletteRewardPrefab(Clone)/Anim/Sprite";
			string before = Shown(slot);

			GameHost.Wait(0.3f);
			Assert.Contains("turned", before);
			Assert.NotEqual(before, Shown(slot));
		}

		[Fact]
		public void ACommandOnAPathThatMatchesNothingIsAnErrorAndTheRunGoesOn()
		{
			TestBoot.Boot();
			string logged = null;
			// Keeps only the last message, as its log type then its text.
			UnityEngine.Application.LogCallback log = (text, trace, type) => logged = type + " " + text;
			UnityEngine.Application.logMessageReceived += log;
			try
			{
				Assert.True(GameHost.Run("tap Nowhere/Anim/Sprite", TextWriter.Null));
				Assert.Equal("Error no active object Nowhere/Anim/Sprite", logged);
				Assert.True(GameHost.Run("send Nowhere Show", TextWriter.Null));
			}
			finally
			{
				UnityEngine.Application.logMessageReceived -= log;
			}
		}
	}
}
