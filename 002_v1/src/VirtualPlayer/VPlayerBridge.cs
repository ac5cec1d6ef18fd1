/*
 * Bridge contract for a virtual player: load or restart a level, find and emulate swap moves
 * between tiles, classify tiles, and collect statistics.
 */
using System;
using System.Collections.Generic;

namespace VirtualPlayer
{
    public interface VPlayerBridge
    {
        bool LoadLevel(string levelName);
        void Restart();
        bool CanMakeMove();
        int FindAllPossibleMoves(IGameBoard.OnNewMoveFoundDelegate NewFound);
        bool EmulatePlayerMove(IGameTile SwapFrom, IGameTile SwapTo);
        /// <summary>
        /// Level-end outcomes arrive through the two GameStats callbacks registered here.
        /// </summary>
        void SetupEndLevelActions(Action<GameStats> OnLevelCleared, Action<GameStats> OnLevelFailed);
        string GetLevelName();
        IGameBoard GetGameBoard();
        bool IsObjectiveTile(IGameTile tile);
        bool IsBlocker(IGameTile tile);
        bool IsBreakableObstacle(IGameTile tile);
        bool HaveWallBetween(IGameTile a, IGameTile b);
        void FillGatheredStatistics(List<CollectedStat> Stats);
    }
}
