using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.Unity;
using Host;
using v1;
using v2.ads;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Facebook sign-in, the game's server (scores, hearts, clock) and rewarded videos, through
	/// the game's own callers and the stand-ins.
	/// </summary>
	public class SocialTests
	{
		// The server's settings that the user gives in the data folder.
		private static readonly string ServerSettings = Path.Combine(TestBoot.DataFolder, "server.json");

		private const string Connect = "FriendPanelNode/ConnectPanel/ButtonConnectContainer/ButtonConnect";


		private static void SignIn()
		{
			bool answered = false;
			ServerUserManager.inst.LoadAllInitialServerUserData(m => answered = true, m => answered = true);
			TestBoot.WaitFor(() => answered);
		}

		// The stand-in's settings as the other tests expect them.
		private static void SignOut(FakeUser me, List<FakeUser> friends)
		{
			FB.LogOut();
			FB.Me = me;
			FB.Friends = friends;
		}

		[Fact]
		public void ConnectInTheBriefSignsInAndLoadsTheFriendsScoresFromTheServer()
		{
			// The user's settings: logins are refused; the server holds the friends' best scores.
			TestBoot.Boot(true, 4, ("facebook.json", "{\"refuseLogin\": true}"), ("scores.json", "{\"100002\": {\"4\": 5200}, \"100003\": {\"4\": 3100}}"));
			GameHost.Wait(1f);
			try
			{
				GameHost.Tap(Connect);
				GameHost.Wait(1f);
				Assert.False(ServerUserManager.inst.IsLoggedIn);
				GameHost.Tap("ErrorPopup(Clone)/TransformNode/ButtonOK/Anim/Sprite");
				GameHost.Wait(1f);

				// Without the setting, the login goes through.
				File.Delete(Path.Combine(TestBoot.DataFolder, "facebook.json"));
				GameHost.Tap(Connect);
				Assert.NotNull(GameHost.FindActive("CircleLoaderPopup(Clone)"));
				TestBoot.WaitFor(() => ServerUserManager.inst.IsLoggedIn);
				GameHost.Wait(1f);
				Assert.Null(GameHost.FindActive("CircleLoaderPopup(Clone)"));

				Assert.Equal(FB.Me.Id, ServerUserManager.inst.fbUser.Id);
				Assert.Equal(new[] { "100002", "100003" }, ServerUserManager.inst.fbFriendList.Select(f => f.Id));
				ServerFriendScore level = ServerUserManager.inst.serverFriendScoreList.friendScoreList.Single(l => l.levelID == 4);
				Assert.Equal(new[] { "100002 5200", "100003 3100" }, level.friendScores.Select(f => f.facebookID + " " + f.score));
			}
			finally
			{
				SignOut(FB.Me, FB.Friends);
			}
		}

		// A path over three same fruits side by side, for a score (as GameFlowTests plays one).
		private static void ClearThreeInARow()
		{
			foreach (var row in GameSceeneManager.boardManager.boardData.TileList)
			{
				for (int x = 0; x + 2 < row.Count; x++)
				{
					CubeType? type = FruitOn(row[x]);
					if (type != null && type == FruitOn(row[x + 1]) && type == FruitOn(row[x + 2]))
					{
						Pointer("down", row[x]);
						Pointer("move", row[x + 1]);
						Pointer("move", row[x + 2]);
						Pointer("up", row[x + 2]);
						GameHost.Wait(3f);
						return;
					}
				}
			}
		}

		private static CubeType? FruitOn(GenericBoardTileData tile)
		{
			GenericCube cube = tile != null && tile.LayerCubeData != null ? tile.LayerCubeData[(int)TileLayer.Mid] : null;
			if (cube == null || tile.LayerCubeData[(int)TileLayer.Top] != null || cube.Type > CubeType.CUBETYPE_NORMAL_GEM_6)
			{
				return null;
			}
			return cube.Type;
		}

		private static void Pointer(string action, GenericBoardTileData tile)
		{
			UnityEngine.Vector3 centre = tile.ObjectCollider.bounds.center;
			GameHost.Run(action + " " + centre.x / UnityEngine.Camera.UnitsPerPixel + " " + centre.y / UnityEngine.Camera.UnitsPerPixel, System.IO.TextWriter.Null);
		}

		[Fact]
		public void AWonLevelsScorePostedToTheServerIsSeenByAFriend()
		{
			FakeUser me = FB.Me;
			List<FakeUser> friends = FB.Friends;
			TestBoot.Boot(level: 4);
			try
			{
				SignIn();
				GameHost.Tap("BriefPopup(Clone)/TransformNode/ButtonPlay/Anim/Sprite");
				GameHost.Wait(5f);
				ClearThreeInARow();
				GameHost.Run("key W", System.IO.TextWriter.Null);
				GameHost.Wait(3f);
				int score = GameSceeneManager.boardManager.Score;
				Assert.True(score > 0);
				// The post reaches the server in real time.
				System.Threading.Thread.Sleep(1500);

				// The friend signs in on this device.
				FB.LogOut();
				FB.Me = friends[0];
				FB.Friends = new List<FakeUser> { me };
				SignIn();
				ServerFriendScore level = ServerUserManager.inst.serverFriendScoreList.friendScoreList.Single(l => l.levelID == 4);
				Assert.Equal(me.Id, level.friendScores.Single().facebookID);
				Assert.Equal(score, level.friendScores.Single().score);
			}
			finally
			{
				SignOut(me, friends);
			}
		}

		[Fact]
		public void AWonLevelWhoseScorePassesAFriendsShowsBothScoresOnTheMap()
		{
			// The server holds a friend's score of 1 on the level.
			TestBoot.Boot(true, 4, ("scores.json", "{\"100002\": {\"4\": 1}}"));
			try
			{
				SignIn();
				MapTests.WinAndGoBackToTheMap(ClearThreeInARow);
				string dump = GameHost.Dump();
				Assert.Contains("ScorePassedPopup(Clone)/friendNode/Name  tk2dTextMesh text=\"" + FB.Friends[0].Name.ToUpper() + "\"", dump);
				Assert.Contains("ScorePassedPopup(Clone)/friendScore  tk2dTextMesh text=\"1\"", dump);
			}
			finally
			{
				SignOut(FB.Me, FB.Friends);
			}
		}

		[Fact]
		public void SupportingFriendsSendsAHeartToEachFriendChecked()
		{
			TestBoot.Boot();
			try
			{
				SignIn();
				// As the map opens it.
				PopupManager.inst.SpawnPopup(POPUP_TYPE.SupportFriendPopup);
				GameHost.Wait(1f);
				GameHost.Tap("SupportFriendPopup(Clone)/TransformNode/Friend1/CheckBox/Anim/Sprite");
				GameHost.Tap("SupportFriendPopup(Clone)/TransformNode/ButtonOK/Anim/Sprite");
				TestBoot.WaitFor(() => ServerUserManager.inst.GetAlreadySendHeartFriends().Count > 0);

				Assert.Equal(FB.Friends[1].Id, ServerUserManager.inst.GetAlreadySendHeartFriends().Single().facebookId);
			}
			finally
			{
				SignOut(FB.Me, FB.Friends);
			}
		}

		[Fact]
		public void AHeartSentToAFriendIsKeptByTheServerAcrossASignIn()
		{
			FakeUser me = FB.Me;
			List<FakeUser> friends = FB.Friends;
			TestBoot.Boot();
			try
			{
				SignIn();
				Assert.Empty(ServerUserManager.inst.GetAlreadySendHeartFriends());

				string request = null;
				ServerUserManager.inst.MakeFacebookSendHeartRequest("100002", id => request = id);
				TestBoot.WaitFor(() => request != null);
				Assert.Equal("100002", ServerUserManager.inst.GetAlreadySendHeartFriends().Single().facebookId);

				// Signed in again (on a new session), the list comes from the server.
				FB.LogOut();
				SignIn();
				AlreadySentHeartList sent = ServerUserManager.inst.GetAlreadySendHeartFriends().Single();
				Assert.Equal("100002", sent.facebookId);
				Assert.True((DateTime.UtcNow - sent.LastSendingTime).TotalMinutes < 1);
			}
			finally
			{
				SignOut(me, friends);
			}
		}

		[Fact]
		public void TheServerClockSetsTheGamesTimeAndAServerDownLeavesIt()
		{
			// The clock's own first fetch at boot (not an earlier test's) is over before the test sets it.
			GoogleTime.LocalGoogleTime = null;
			TestBoot.Boot();
			TestBoot.WaitFor(() => GoogleTime.LocalGoogleTime != null);
			DateTime wrong = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			List<bool> answers = new List<bool>();
			try
			{
				File.WriteAllText(ServerSettings, "{\"maintenance\": \"soon\"}");
				GoogleTime.LocalGoogleTime = wrong;
				GoogleTime.inst.CheckServerTime(answers.Add);
				TestBoot.WaitFor(() => answers.Count > 0);
				Assert.True(GoogleTime.LocalGoogleTime < wrong.AddHours(1));

				File.Delete(ServerSettings);
				GoogleTime.inst.CheckServerTime(answers.Add);
				TestBoot.WaitFor(() => answers.Count > 1);
				Assert.Equal(new[] { false, true }, answers);
				Assert.True(Math.Abs((GoogleTime.LocalGoogleTime.Value - DateTime.UtcNow).TotalSeconds) < 60);

				// Offline, the clock and the country lookup each answer false once, and fetch nothing.
				UnityEngine.Application.internetReachability = UnityEngine.NetworkReachability.NotReachable;
				List<bool> offline = new List<bool>();
				List<bool> located = new List<bool>();
				GoogleTime.inst.CheckServerTime(offline.Add);
				GoogleTime.inst.CheckGoogleLocation(located.Add);
				// Answered within the call (the lookups the online checks started answer the same callback later).
				Assert.Equal(new[] { false }, located);
				GameHost.Wait(1f);
				System.Threading.Thread.Sleep(500);
				GameHost.Wait(1f);
				Assert.Equal(new[] { false }, offline);
			}
			finally
			{
				UnityEngine.Application.internetReachability = UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork;
				File.Delete(ServerSettings);
			}
		}

		[Fact]
		public void ARewardedVideoWatchedToTheEndGivesThePlacesRewardOnALaterFrame()
		{
			TestBoot.Boot();
			List<string> rewards = new List<string>();
			List<bool> answers = new List<bool>();
			Action<string> onReward = rewards.Add;
			AdsManager.OnReceiveReward += onReward;
			try
			{
				// As the daily reward wheel asks for its free spin.
				AdsManager.ShowVideoAds("DailyRewardPopup", (done, data) => answers.Add(done));
				Assert.Empty(answers);
				GameHost.Wait(1f);
				Assert.Equal(new[] { true }, answers);
				Assert.Equal(new[] { "DailyRandomReward" }, rewards);

				// A place without a reward answers no at once; a video closed early gives nothing.
				AdsManager.ShowVideoAds("BriefPopup", (done, data) => answers.Add(done));
				ChartboostSDK.Chartboost.WatchToEnd = false;
				AdsManager.ShowVideoAds("FailPopup", (done, data) => answers.Add(done));
				GameHost.Wait(1f);
				Assert.Equal(new[] { true, false, false }, answers);
				Assert.Single(rewards);

				// The video network's check that fails offline answers no, and a later check asks again.
				List<bool> checks = new List<bool>();
				UnityEngine.Application.internetReachability = UnityEngine.NetworkReachability.NotReachable;
				FyberAdsManager.Instance.CheckVideoReward(checks.Add);
				GameHost.Wait(0.2f);
				UnityEngine.Application.internetReachability = UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork;
				FyberAdsManager.Instance.CheckVideoReward(checks.Add);
				GameHost.Wait(0.2f);
				Assert.Equal(new[] { false, true }, checks);
			}
			finally
			{
				UnityEngine.Application.internetReachability = UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork;
				ChartboostSDK.Chartboost.WatchToEnd = true;
				AdsManager.OnReceiveReward -= onReward;
			}
		}

		[Fact]
		public void LogOutInTheOptionsSignsOut()
		{
			TestBoot.Boot();
			GameHost.Wait(1f);
			try
			{
				SignIn();
				GameHost.Run("key Menu", System.IO.TextWriter.Null);
				GameHost.Wait(1f);
				GameHost.Tap("OptionPopup(Clone)/TransformNode/ButtonLogOut/Anim/Sprite");
				GameHost.Wait(1f);

				Assert.False(ServerUserManager.inst.IsLoggedIn);
				Assert.False(ServerUserManager.inst.SocialHelper.IsLoggedIn);
				Assert.Null(GameHost.FindActive("ButtonLogOut"));
			}
			finally
			{
				SignOut(FB.Me, FB.Friends);
			}
		}
	}
}
