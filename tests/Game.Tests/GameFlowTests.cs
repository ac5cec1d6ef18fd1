/*
 * Plays a level end to end through GameHost: each test boots the map on a level, waits for the
 * brief, taps Play, then acts on the running board with host commands such as keys and pointer
 * down, move and up at screen points. The tests then check the scene, tickets, score, logged
 * events and saved data. PlayFromTheBrief is the shared start. ThreeInARow and FruitOn find a
 * clearable line of tiles, and ScreenOf turns each tile's world position into the pixel point the
 * pointer commands take. The waits between steps let popups and scene loads finish before the
 * asserts read state.
 */
using System.Linq;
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

		/// <summary>
		/// Boots on Level and gives the map one second to open the brief. It then taps Play and
		/// waits five seconds, so callers can expect the game screen and its board to be up.
		/// </summary>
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
			// The ticket count is read after the boot but before Play, so the assert can expect
			// exactly one fewer once Play has spent one.
			tickets = UserInfoManager.UserInfo.Ticket;
			GameHost.Wait(1f);
			GameHost.Tap("BriefPopup(Clone)/TransformNode/ButtonPlay/Anim/Sprite");
			GameHost.Wait(5f);

			Assert.Equal("GameScreen", SceneManager.inst.currentSceneName);
			Assert.Equal(tickets - 1, UserInfoManager.UserInfo.Ticket);
			Assert.True(GameSceeneManager.IsRunning);
			// The first gauge's text mesh shows the level's objConfig; dump lines read as the
			// object path, two spaces, then the component and its text.
			Assert.Contains("Gauge1/Text  tk2dTextMesh text=\"" + Main.inst.currentLevelData.objConfig + "\"", GameHost.Dump());
		}

		[Fact]
		public void AWonLevelKeepsItsScoreAndUnlocksTheNext()
		{
			PlayFromTheBrief();
			Assert.False(UserInfoManager.UserInfo.GetLevelUnlocked(Level + 1));
			// Events already logged are counted so that Skip(logged) looks only at those raised by
			// the win.
			int logged = AnalyticsEventUtility.LoggedEvents.Count;

			// The editor's win key.
			GameHost.Run("key W", System.IO.TextWriter.Null);
			GameHost.Wait(3f);
			// The success event must carry the level number as a string under LevelNumber.
			Assert.Contains(AnalyticsEventUtility.LoggedEvents.Skip(logged), e => e.Key == "101_LevelSuccess" && e.Value["LevelNumber"] == Level.ToString());

			// Reloading the user info from storage shows that the unlock and high score were
			// saved, not only held in memory.
			UserInfoManager.Load();
			Assert.True(UserInfoManager.UserInfo.GetLevelUnlocked(Level + 1));
			// The stored high score for Level equals the board's score at the end of this win.
			Assert.Equal(GameSceeneManager.boardManager.Score, UserInfoManager.UserInfo.GetLevelHighScore(Level));
		}

		[Fact]
		public void NextAfterAWinOpensTheNextLevelsBrief()
		{
			PlayFromTheBrief();
			GameHost.Run("key W", System.IO.TextWriter.Null);
			// Four seconds lets the win popup open before its Next button is tapped.
			GameHost.Wait(4f);
			GameHost.Tap("WinPopup(Clone)/TransformNode/ButtonNext/Anim/Sprite");
			GameHost.Wait(3f);

			// Next moves the current level data to Level + 1 (5 here) and opens that level's
			// brief, titled with its number.
			Assert.Equal(Level + 1, Main.inst.currentLevelData.id);
			Assert.Contains("BriefPopup(Clone)/TransformNode/Title  tk2dTextMesh text=\"LEVEL " + (Level + 1) + "\"", GameHost.Dump());
		}

		[Fact]
		public void APathOfThreeSameCubesClearsThemForScoreAndAMove()
		{
			PlayFromTheBrief();
			BoardManager board = GameSceeneManager.boardManager;
			// On a moves level GameConstraint is the count of moves left, so it is read before the
			// drag to check that one is spent.
			float moves = board.GameConstraint;
			GenericBoardTileData[] path = ThreeInARow(board);
			// Null means no row holds three matching plain fruits side by side, and there is
			// nothing to drag.
			Assert.NotNull(path);

			Vector2 first = ScreenOf(path[0]);
			// Down on the first tile, moves over the second and third, and up on the third make
			// one drag along the path.
			GameHost.Run("down " + first.x + " " + first.y, System.IO.TextWriter.Null);
			GameHost.Run("move " + ScreenOf(path[1]).x + " " + ScreenOf(path[1]).y, System.IO.TextWriter.Null);
			GameHost.Run("move " + ScreenOf(path[2]).x + " " + ScreenOf(path[2]).y, System.IO.TextWriter.Null);
			GameHost.Run("up " + ScreenOf(path[2]).x + " " + ScreenOf(path[2]).y, System.IO.TextWriter.Null);
			GameHost.Wait(3f);

			Assert.True(board.Score > 0);
			Assert.Equal(1, board.MoveUsed);
			// One clear adds score, counts one used move and takes one off the moves left.
			Assert.Equal(moves - 1, board.GameConstraint);
		}

		[Fact]
		public void ATutorialTextShownWhenTheTimeRunsOutLeavesTheFailConfirmationItsTaps()
		{
			// Level 3 is timed; its tutorial asks for a move, then shows a text until a tap.
			TestBoot.Boot(level: 3);
			GameHost.Wait(1f);
			GameHost.Tap("BriefPopup(Clone)/TransformNode/ButtonPlay/Anim/Sprite");
			GameHost.Wait(6f);
			BoardManager board = GameSceeneManager.boardManager;
			Drag(ThreeInARow(board));
			GameHost.Wait(3f);
			// The drag is the move the tutorial asks for; the tutorial is still on afterwards,
			// showing its text.
			Assert.True(TutorialManager.inst.IsOn());

			// The time runs out while the text shows; Give Up is the player's first tap.
			board.GameConstraint = 1f;
			// With one second left, the four-second wait runs the clock out while the tutorial
			// text is still up, so the fail confirmation opens over it.
			GameHost.Wait(4f);
			GameHost.Tap("FailConfirmPopup(Clone)/TransformNode/Panel1/ButtonEnd/Anim/Sprite");
			GameHost.Wait(1f);

			// Giving up from the fail confirmation leads to the debrief message and stops the
			// board.
			Assert.NotNull(GameHost.FindActive("DebriefMessagePopup(Clone)"));
			Assert.False(GameSceeneManager.IsRunning);
		}

		/// <summary>
		/// Sends a move for every tile in the path, the first included, then releases over the last
		/// tile. A null path or an empty one throws on the indexing.
		/// </summary>
		private static void Drag(GenericBoardTileData[] path)
		{
			GameHost.Run("down " + ScreenOf(path[0]).x + " " + ScreenOf(path[0]).y, System.IO.TextWriter.Null);
			foreach (GenericBoardTileData tile in path)
			{
				GameHost.Run("move " + ScreenOf(tile).x + " " + ScreenOf(tile).y, System.IO.TextWriter.Null);
			}
			GameHost.Run("up " + ScreenOf(path[path.Length - 1]).x + " " + ScreenOf(path[path.Length - 1]).y, System.IO.TextWriter.Null);
		}

		/// <summary>
		/// Three tiles side by side in a row holding the same plain fruit.
		/// </summary>
		private static GenericBoardTileData[] ThreeInARow(BoardManager board)
		{
			// Scans each row left to right and compares every tile with the next two. The x + 2 <
			// row.Count test keeps the window inside the row, so a row of 5 tries x = 0, 1 and 2.
			// The first match found is returned.
			foreach (var row in board.boardData.TileList)
			{
				for (int x = 0; x + 2 < row.Count; x++)
				{
					CubeType? type = FruitOn(row[x]);
					// A null type never matches, because the first check rejects it before the
					// neighbours are compared.
					if (type != null && type == FruitOn(row[x + 1]) && type == FruitOn(row[x + 2]))
					{
						return new[] { row[x], row[x + 1], row[x + 2] };
					}
				}
			}
			return null;
		}

		private static CubeType? FruitOn(GenericBoardTileData tile)
		{
			GenericCube cube = tile != null && tile.LayerCubeData != null ? tile.LayerCubeData[(int)TileLayer.Mid] : null;
			// A tile counts only if it has a mid cube, nothing in the Top layer and a type no
			// later than CUBETYPE_NORMAL_GEM_6.
			if (cube == null || tile.LayerCubeData[(int)TileLayer.Top] != null || cube.Type > CubeType.CUBETYPE_NORMAL_GEM_6)
			{
				return null;
			}
			return cube.Type;
		}

		private static Vector2 ScreenOf(GenericBoardTileData tile)
		{
			// The collider's world centre divided by Camera.UnitsPerPixel gives the pixel point
			// used by the down, move and up commands.
			Vector3 centre = tile.ObjectCollider.bounds.center;
			return new Vector2(centre.x / Camera.UnitsPerPixel, centre.y / Camera.UnitsPerPixel);
		}
	}
}
