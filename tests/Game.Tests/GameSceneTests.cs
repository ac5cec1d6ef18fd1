/*
 * Checks the game screen's end-of-play and pause flows. BoardTests.Play's return is used as the
 * level's board, and BoardTests.Draw drags over a FindPath result. Moves and time both live in
 * board.GameConstraint, so the tests read it, or set moves to reach the end quickly, and then tap
 * the popup that opens. GameSceeneManager.IsRunning tells whether the board is paused, and gold is
 * compared against the relevant booster's Cost.
 */
using System.IO;
using Host;
using v1;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The game screen's flow around the board: the end of a moves or time level, pausing, and
	/// buying more moves, driven through the HUD and the popups it opens.
	/// </summary>
	public class GameSceneTests
	{
		// A moves level without a tutorial.
		private const int Level = 4;

		[Fact]
		public void LosingTheLastMoveOpensFailConfirmWherePlayOnBuysFiveMoves()
		{
			BoardManager board = BoardTests.Play(Level);
			// Gold is read before Play On so the assert can subtract the FiveMoreMove cost from
			// it.
			int gold = UserInfoManager.UserInfo.gold;
			// The god mode's "1 Move" button.
			board.setAvailableMove(1);

			// The drag spends the single move, leaving GameConstraint at 0 and stopping the board,
			// which brings up the fail confirmation.
			BoardTests.Draw(BoardTests.FindPath(board, 3));
			GameHost.Wait(3f);
			Assert.Equal(0f, board.GameConstraint);
			Assert.False(GameSceeneManager.IsRunning);

			GameHost.Tap("FailConfirmPopup(Clone)/TransformNode/Panel1/ButtonContinue");
			GameHost.Wait(1f);

			Assert.Equal(gold - BoosterManager.inst.GetBooster(BoosterTypeDef.FiveMoreMove).Cost, UserInfoManager.UserInfo.gold);
			// Starting from 0 moves, Play On leaves exactly 5 and resumes the board.
			Assert.Equal(5f, board.GameConstraint);
			Assert.True(GameSceeneManager.IsRunning);
			Assert.Null(GameHost.FindActive("FailConfirmPopup(Clone)"));
		}

		[Fact]
		public void ATimeLevelCountsDownAndEndsInFailConfirm()
		{
			// DestroyCube in 90 seconds.
			BoardManager board = BoardTests.Play(3);
			// Level 3's starting clock, against which both waits are measured.
			float time = board.GameConstraint;

			GameHost.Wait(10f);
			// After ten seconds the clock is within 0.2 s of time - 10: a start of 90 gives
			// between 79.8 and 80.2.
			Assert.InRange(board.GameConstraint, time - 10.2f, time - 9.8f);

			// Waiting the whole starting time again goes well past zero, so the clock has stopped
			// at 0.
			GameHost.Wait(time);
			Assert.Equal(0f, board.GameConstraint);
			Assert.False(GameSceeneManager.IsRunning);
			Assert.NotNull(GameHost.FindActive("FailConfirmPopup(Clone)"));
		}

		[Fact]
		public void EscapeOrThePauseButtonOpensTheOptionsAndClosingThemResumes()
		{
			BoardTests.Play(Level);

			// Escape and the pause button both open the options and pause the board, and
			// ButtonClose resumes it.
			GameHost.Run("key Escape", TextWriter.Null);
			GameHost.Wait(1f);
			Assert.NotNull(GameHost.FindActive("OptionPopup(Clone)"));
			Assert.False(GameSceeneManager.IsRunning);

			GameHost.Tap("OptionPopup(Clone)/TransformNode/ButtonClose");
			GameHost.Wait(1f);
			Assert.Null(GameHost.FindActive("OptionPopup(Clone)"));
			Assert.True(GameSceeneManager.IsRunning);

			GameHost.Tap("BottomGUI/Anim/ButtonPause");
			GameHost.Wait(1f);
			Assert.NotNull(GameHost.FindActive("OptionPopup(Clone)"));
			Assert.False(GameSceeneManager.IsRunning);
		}

		[Fact]
		public void ThePlusButtonBuysFiveMovesForGold()
		{
			BoardManager board = BoardTests.Play(Level);
			int gold = UserInfoManager.UserInfo.gold;
			float moves = board.GameConstraint;

			GameHost.Tap("BottomGUI/Anim/ButtonPlus");
			GameHost.Wait(1f);
			// The buy confirmation keeps the board paused until it is answered.
			Assert.False(GameSceeneManager.IsRunning);
			GameHost.Tap("ConfirmBuyCharmPopup(Clone)/TransformNode/ButtonBuy");
			GameHost.Wait(1f);

			Assert.Equal(gold - BoosterManager.inst.GetBooster(BoosterTypeDef.FiveMoreMoveInGame).Cost, UserInfoManager.UserInfo.gold);
			// The in-game plus charges the FiveMoreMoveInGame cost and adds 5 to the moves left.
			Assert.Equal(moves + 5, board.GameConstraint);
			Assert.True(GameSceeneManager.IsRunning);
		}
	

		[Fact]
		public void PlayOnShortOfGoldOpensTheStoreAndGiveUpWorksOnceItCloses()
		{
			BoardManager board = BoardTests.Play(Level);
			// Two gold is below the Play On price, so Continue opens the store instead. Closing
			// the store unbought leaves the 2 gold and the fail confirmation, whose Give Up then
			// ends the level.
			UserInfoManager.UserInfo.gold = 2;
			board.setAvailableMove(1);
			BoardTests.Draw(BoardTests.FindPath(board, 3));
			GameHost.Wait(3f);

			GameHost.Tap("FailConfirmPopup(Clone)/TransformNode/Panel1/ButtonContinue");
			GameHost.Wait(1f);
			GameHost.Tap("StorePopup(Clone)/TransformNode/ButtonClose/Anim/Sprite");
			GameHost.Wait(1f);
			Assert.Equal(2, UserInfoManager.UserInfo.gold);
			GameHost.Tap("FailConfirmPopup(Clone)/TransformNode/Panel1/ButtonEnd");
			GameHost.Wait(1f);

			Assert.Null(GameHost.FindActive("FailConfirmPopup(Clone)"));
			Assert.NotNull(GameHost.FindActive("DebriefMessagePopup(Clone)"));
		}
	}
}
