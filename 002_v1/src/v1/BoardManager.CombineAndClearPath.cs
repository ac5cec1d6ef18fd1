/*
 * Resolves the path of tiles the player has drawn once it is released. DestroyCubeInPathLine
 * either hands a single-tile tap to the active booster, cancels a path that cannot be used, or
 * destroys, scores and spends a move for the path, then queues a combo bomb spawn for long paths.
 * A two-tile path of special bombs is merged by following one pair table, which IsCombineBomb
 * guards and which ProcessCombineBomb and DestroyCubeInPathLine both apply. The radiance helpers
 * scan the plus-shaped area around an emitting cube and gather matching neighbours into lists that
 * the destroy step later consumes. PathList, the radiant and blast lists, the temporary blast data
 * and ChangingCubeTypeList are shared state that ResetPathTileList clears after a path is
 * cancelled or processed; the booster taps return before that reset.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace v1
{
  public partial class BoardManager : MonoBehaviour
  {
    /// <summary>
    /// Resets the changing cube.
    /// </summary>
    void ResetChangingCube()
    {
      // A null dictionary means no combine has been prepared since ProcessCombineBomb last created
      // one, so there are no type overrides to undo and ProcessConsequence is not rerun.
      if (ChangingCubeTypeList != null)
      {
        // Drops the pending type overrides and the temporary blast data together, so
        // ProcessConsequence rebuilds the preview without any combine result.
        ChangingCubeTypeList.Clear();
        TempStartTileBlast = null;
        AllBlastListForCheck.Clear();
        TempBombSequencePool = null;
        ProcessConsequence();
      }
    }

    /// <summary>
    /// Updates the changing cube.
    /// </summary>
    void UpdateChangingCube()
    {
    }

    /// <summary>
    /// Checks the radiance combine cube.
    /// </summary>
    /// <param name="tile">Tile.</param>
    void CheckRadianceCombineCube(NormalBoardTile tile)
    {
      // Reads the middle layer (index 1), which holds the cube that takes part in paths; this
      // method does not check that slot for null before reading its config.
      GenericCube rdCube = tile.LayerCubeData[1];


      CubeConfig cubeConfig = CubeManager.inst.cubeConfigList[rdCube.TypeId];

      // Only emitter cubes spread radiance. Neighbours are added only when their own config marks
      // them as destroyed by a combine radiance.
      if (cubeConfig.IsEmitBlastRd)
      {
        Vector2 tilePosition;
        NormalBoardTile normalTile;

        for (int i = -1; i <= 1; i++)
        {
          for (int j = -1; j <= 1; j++)
          {
            // The test passes for every j when i is 0 and for j equal to 0 otherwise, so it visits
            // five cells: the centre, up, down, left and right. For a tile at (4,4) these are
            // (4,3), (4,4), (4,5), (3,4) and (5,4).
            if (i == 0 || (j == 0 && (i != 0 || j != 0)))
            {
              // Coordinates are truncated to int before the offset is applied, so a fractional
              // board position is rounded toward zero first.
              tilePosition = new Vector2((int)tile.PositionInBoard.x + i, (int)tile.PositionInBoard.y + j);
              // The bounds are fixed at 0 to 8 on both axes, and the tile must be a
              // NormalBoardTile. TileList is indexed row first, by y and then by x.
              if (tilePosition.x >= 0 && tilePosition.x < 9 && tilePosition.y >= 0 && tilePosition.y < 9 && boardData.TileList[(int)tilePosition.y][(int)tilePosition.x] is NormalBoardTile)
              {
                normalTile = (NormalBoardTile)boardData.TileList[(int)tilePosition.y][(int)tilePosition.x];
                if (normalTile.LayerCubeData[1] != null)
                {
                  CubeConfig cubeConfigNext = CubeManager.inst.cubeConfigList[normalTile.LayerCubeData[1].TypeId];
                  // TileDrawRadiantList is shared and is not cleared here, so the Contains check
                  // stops a tile reached from two emitters along the path from being added twice.
                  if (cubeConfigNext.IsDesCombineRd && !TileDrawRadiantList.Contains(normalTile))
                  {
                    TileDrawRadiantList.Add(normalTile);
                  }
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Processes the combine bomb.
    /// </summary>
    void ProcessCombineBomb()
    {
      // Replaces any earlier overrides with a fresh dictionary, which CheckBombCubeCombineSequence
      // is then expected to fill. DestroyCubeInPathLine later reads these entries keyed by
      // PositionHash.
      ChangingCubeTypeList = new Dictionary<int, CubeType>();

      // PathList[0] is the bomb that was dragged and PathList[1] the one it lands on. Both casts
      // assume IsCombineBomb has already confirmed two non-null middle cubes.
      CubeType stackBombType = ((GenericCube)PathList[0].LayerCubeData[1]).Type;
      CubeType stackSpawnType = ((GenericCube)PathList[1].LayerCubeData[1]).Type;

      //Combine Sequence
      if (stackBombType >= CubeType.NormalCRoller && stackBombType <= CubeType.GrandC)
      {//Cross Block
        // The table is symmetric. Cross+Cross gives CrossBomb, Cross+roller range gives
        // GrandCross, Cross+ColorBomb gives CrossColor, roller+roller gives LargeSurroundBomb,
        // roller+ColorBomb gives DoubleColor, and ColorBomb+ColorBomb gives ScreenBomb. The
        // combined sequence is always centred on the second tile.
        if (stackSpawnType >= CubeType.NormalCRoller && stackSpawnType <= CubeType.GrandC)//Cross Cube
          CheckBombCubeCombineSequence((NormalBoardTile)PathList[1], CubeType.CrossBomb);
        else if (stackSpawnType >= CubeType.NormalSRoller && stackSpawnType <= CubeType.TimeRoller)//L SBomb
          CheckBombCubeCombineSequence((NormalBoardTile)PathList[1], CubeType.GrandCross);
        else if (stackSpawnType == CubeType.ColorBomb)//ColorBomb
          CheckBombCubeCombineSequence((NormalBoardTile)PathList[1], CubeType.CrossColor);
      }
      else if (stackBombType >= CubeType.NormalSRoller && stackBombType <= CubeType.TimeRoller)
      {//LargeSurround Bomb
        // The range checks depend on the CubeType enum order: the NormalSRoller to TimeRoller
        // members must stay contiguous for these tests to hold.
        if (stackSpawnType >= CubeType.NormalSRoller && stackSpawnType <= CubeType.TimeRoller)
          CheckBombCubeCombineSequence((NormalBoardTile)PathList[1], CubeType.LargeSurroundBomb);
        else if (stackSpawnType == CubeType.ColorBomb)
          CheckBombCubeCombineSequence((NormalBoardTile)PathList[1], CubeType.DoubleColor);
        else if (stackSpawnType >= CubeType.NormalCRoller && stackSpawnType <= CubeType.GrandC)
          CheckBombCubeCombineSequence((NormalBoardTile)PathList[1], CubeType.GrandCross);
      }
      else if (stackBombType == CubeType.ColorBomb)
      {
        // A type inside the NormalCRoller to ColorBomb span that falls into none of the three
        // sub-ranges gets no CheckBombCubeCombineSequence call.
        if (stackSpawnType >= CubeType.NormalSRoller && stackSpawnType <= CubeType.TimeRoller)
          CheckBombCubeCombineSequence((NormalBoardTile)PathList[1], CubeType.DoubleColor);
        else if (stackSpawnType == CubeType.ColorBomb)
          CheckBombCubeCombineSequence((NormalBoardTile)PathList[1], CubeType.ScreenBomb);
        else if (stackSpawnType >= CubeType.NormalCRoller && stackSpawnType <= CubeType.GrandC)
          CheckBombCubeCombineSequence((NormalBoardTile)PathList[1], CubeType.CrossColor);
      }
    }

    /// <summary>
    /// Determines whether this instance is combine bomb.
    /// </summary>
    /// <returns><c>true</c> if this instance is combine bomb; otherwise, <c>false</c>.</returns>
    bool IsCombineBomb()
    {
      // Early-game gate: combining is off while the last unlocked level is 3 or lower, except on
      // the level whose id is 3.
      if (UserInfoManager.UserInfo.GetLastUnlockedLevel(true) <= 3 && GameSceeneManager.inst.CurrentLevelData.id != 3)
      {
        return false;
      }

      if (PathList == null)
      {
        return false;
      }
      // The path must have exactly two tiles, and each needs a LayerCubeData array long enough to
      // hold a middle slot.
      if (PathList.Count == 2 && PathList[0].LayerCubeData != null && PathList[0].LayerCubeData.Length > 1 &&
          PathList[1].LayerCubeData != null && PathList[1].LayerCubeData.Length > 1)
      {
        GenericCube stackBomb = PathList[0].LayerCubeData[1];
        GenericCube stackSpawn = PathList[1].LayerCubeData[1];
        if (stackBomb != null && stackSpawn != null)
        {
          CubeType bombCubeType = stackBomb.Type;
          CubeType spawnCubeType = stackSpawn.Type;
          // Both cubes must lie in the enum span from NormalCRoller to ColorBomb. This wider span
          // covers all three families used by the pair table.
          if (bombCubeType >= CubeType.NormalCRoller && bombCubeType <= CubeType.ColorBomb &&
              spawnCubeType >= CubeType.NormalCRoller && spawnCubeType <= CubeType.ColorBomb)
          {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Gets the radiance blast.
    /// </summary>
    /// <returns>The radiance blast.</returns>
    /// <param name="tile">Tile.</param>
    List<GenericBoardTileData> GetRadianceBlast(NormalBoardTile tile)
    {
      // A new list is built on every call, so callers own the result and no shared state is
      // changed.
      List<GenericBoardTileData> list = new List<GenericBoardTileData>();

      // An empty middle slot gives an empty list rather than a null, so callers can iterate the
      // result without checking it.
      if (tile.LayerCubeData[1] == null)
      {
        return list;
      }
      GenericCube rdCube = tile.LayerCubeData[1];

      CubeConfig cubeConfig = CubeManager.inst.cubeConfigList[rdCube.TypeId];

      if (cubeConfig.IsEmitBlastRd)
      {
        Vector2 tilePosition;
        NormalBoardTile normalTile;

        for (int i = -1; i <= 1; i++)
        {
          for (int j = -1; j <= 1; j++)
          {
            if (i == 0 || (j == 0 && (i != 0 || j != 0)))
            {
              tilePosition = new Vector2((int)tile.PositionInBoard.x + i, (int)tile.PositionInBoard.y + j);
              if (tilePosition.x >= 0 && tilePosition.x < 9 && tilePosition.y >= 0 && tilePosition.y < 9 && boardData.TileList[(int)tilePosition.y][(int)tilePosition.x] is NormalBoardTile)
              {
                normalTile = (NormalBoardTile)boardData.TileList[(int)tilePosition.y][(int)tilePosition.x];
                if (normalTile.LayerCubeData[1] != null)
                {
                  CubeConfig cubeConfigNext = CubeManager.inst.cubeConfigList[normalTile.LayerCubeData[1].TypeId];
                  // Uses IsDesBlastRd rather than the combine flag, so it collects the neighbours
                  // that a blast radiance destroys. The scan covers the same five cells as
                  // CheckRadianceCombineCube.
                  if (cubeConfigNext.IsDesBlastRd && !list.Contains(normalTile))
                  {
                    list.Add(normalTile);
                  }
                }
              }
            }
          }
        }
      }

      return list;
    }

    /// <summary>
    /// Checks the radiance blast cube.
    /// </summary>
    /// <param name="tile">Tile.</param>
    void CheckRadianceBlastCube(NormalBoardTile tile)
    {
      GenericCube rdCube = tile.LayerCubeData[1];

      CubeConfig cubeConfig = CubeManager.inst.cubeConfigList[rdCube.TypeId];

      if (cubeConfig.IsEmitBlastRd)
      {
        Vector2 tilePosition;
        NormalBoardTile normalTile;

        for (int i = -1; i <= 1; i++)
        {
          for (int j = -1; j <= 1; j++)
          {
            if (i == 0 || (j == 0 && (i != 0 || j != 0)))
            {
              tilePosition = new Vector2((int)tile.PositionInBoard.x + i, (int)tile.PositionInBoard.y + j);
              if (tilePosition.x >= 0 && tilePosition.x < 9 && tilePosition.y >= 0 && tilePosition.y < 9 && boardData.TileList[(int)tilePosition.y][(int)tilePosition.x] is NormalBoardTile)
              {
                normalTile = (NormalBoardTile)boardData.TileList[(int)tilePosition.y][(int)tilePosition.x];
                if (normalTile.LayerCubeData[1] != null)
                {
                  CubeConfig cubeConfigNext = CubeManager.inst.cubeConfigList[normalTile.LayerCubeData[1].TypeId];
                  // Same scan as GetRadianceBlast, but results go into the shared
                  // TilePathBombNoneSequenceList, deduplicated against what it already holds,
                  // instead of a new list.
                  if (cubeConfigNext.IsDesBlastRd && !TilePathBombNoneSequenceList.Contains(normalTile))
                  {
                    TilePathBombNoneSequenceList.Add(normalTile);
                  }
                }
              }
            }
          }
        }
      }

    }

    /// <summary>
    /// Checks all tile is complete handle process moving.
    /// </summary>
    /// <returns><c>true</c>, if all tile is moving,was checked, <c>false</c> otherwise.</returns>
    public bool CheckAllCubeIsMoving()
    {
      // With no board loaded, nothing can be moving and the method returns false.
      if (boardData != null)
      {
        // Any queued cube animation counts as movement even before its transition starts, so no
        // per-tile scan is needed.
        if (cubeAnimList.Count > 0)
        {
          return true;
        }

        int tileCount = boardData.TileList.Count;

        // Scans column by column, using the width of row 0, and within each column from the bottom
        // row up. It returns true at the first middle-layer cube whose transition AnimationDriver
        // reports as moving.
        for (int i = 0; i < boardData.TileList[0].Count; i++)
        {
          List<Transition> trans = new List<Transition>();
          List<Vector3> lastPositions = new List<Vector3>();

          for (int j = tileCount - 1; j >= 0; j--)
          {
            if (boardData.TileList[j][i] is NormalBoardTile)
            {
              NormalBoardTile tile = (NormalBoardTile)boardData.TileList[j][i];

              GenericCube cube = tile.LayerCubeData[1];

              if (cube != null && cube.SceneObject != null)
              {
                Transition tran = cube.SceneObjectTransition;

                if (AnimationDriver.IsMoving(tran))
                {
                  return true;
                }
              }
            }
          }
        }
        return false;
      }
      return false;
    }


    /// <summary>
    /// Resets the path tile list.
    /// </summary>
    public void ResetPathTileList()
    {
      //Dispatch the pipe
      foreach (GenericBoardTileData tile in PathList)
      {
        // Each of the three pooled line objects is returned to pathPool and its reference nulled,
        // so a later reset will not despawn the same object again.
        if (tile is NormalBoardTile)
        {
          
          if (tile.LineConnectObject != null)
          {
            pathPool.Despawn(tile.LineConnectObject);
            tile.LineConnectObject = null;
          }

          if (tile.LineAnchorObject != null)
          {
            pathPool.Despawn(tile.LineAnchorObject);
            tile.LineAnchorObject = null;
          }

          if (tile.LineChainLinkIndicatorObject != null)
          {
            pathPool.Despawn(tile.LineChainLinkIndicatorObject);
            tile.LineChainLinkIndicatorObject = null;
          }
        }
      }

      StopGlowingObjective();

      // A new list is assigned rather than clearing the old one, so any caller still holding the
      // previous PathList keeps its contents.
      PathList = new List<GenericBoardTileData>();
      TileDrawRadiantList.Clear();
      TileBlastList.Clear();
      ResetAllTileCollider();

      TempStartTileBlast = null;
      TempBombSequencePool = null;
      AllBlastListForCheck.Clear();

      // consequencePool may not exist yet, and then only the list is cleared.
      if (consequencePool != null)
      {
        consequencePool.DespawnAll();
      }

      ConsequenceList.Clear();

      // Must run after ConsequenceList is cleared, because ResetChangingCube calls
      // ProcessConsequence and rebuilds from that cleared state.
      ResetChangingCube();

      // Sets the currently traced cube type back to -1 so the next drag starts with no type
      // chosen.
      _currentCubeType = -1;
    }

    /// <summary>
    /// Destroies the cube in path line.
    /// </summary>
    public void DestroyCubeInPathLine()
    {
      if (PathList.Count == 0)
      {
        return;
      }

      // Single-tile booster taps pause the game and hand control to BoosterManager with a result
      // callback. They return before the path is reset.
      if (isDestroyObstacleBooster && PathList.Count == 1)
      {
        GameSceeneManager.inst.Pause();
        BoosterManager.inst.UseInGameBooster(BoosterTypeDef.DestroyCastle, ResultDestroyCastle, Main.inst.currentLevelData);
        return;
      }

      if (isShuffleBoardBooster && PathList.Count == 1)
      {
        GameSceeneManager.inst.Pause();
        BoosterManager.inst.UseInGameBooster(BoosterTypeDef.ShuffleGameBoard, ResultShuffleGameBoard, Main.inst.currentLevelData);
        return;
      }

      // A two-tile path that is not a bomb pair is too short to clear, so it is cancelled without
      // spending a move.
      if (PathList.Count == 2 && !IsCombineBomb())
      {
        CubeManager.inst.SetAllAnimState(ANIM_STATE.IDLE);
        ResetPathTileList();
        return;
      }

      bool isCombine = IsCombineBomb();
      if (PathList.Count == 2 && isCombine)
      {
        // Overrides from ChangingCubeTypeList take precedence over the cube's stored type, keyed
        // by the tile's PositionHash.
        CubeType stackBombType = ChangingCubeTypeList.ContainsKey(PathList[0].PositionHash) ? ChangingCubeTypeList[PathList[0].PositionHash] : ((GenericCube)PathList[0].LayerCubeData[1]).Type;
        CubeType stackSpawnType = ChangingCubeTypeList.ContainsKey(PathList[1].PositionHash) ? ChangingCubeTypeList[PathList[1].PositionHash] : ((GenericCube)PathList[1].LayerCubeData[1]).Type;
        //Combine Sequence
        if (stackBombType >= CubeType.NormalCRoller && stackBombType <= CubeType.GrandC)
        {//stackBomb is Cross Bomb
          // Follows the same pair table as ProcessCombineBomb but records the combined type as a
          // level target through ProcessTargetCube.
          if (stackSpawnType >= CubeType.NormalCRoller && stackSpawnType <= CubeType.GrandC)//stackSpawn is Cross Cube
            ProcessTargetCube(LevelData.TARGET_TYPE.CrossBomb);
          else if (stackSpawnType >= CubeType.NormalSRoller && stackSpawnType <= CubeType.TimeRoller)//stackSpawn is L SBomb
            ProcessTargetCube(LevelData.TARGET_TYPE.GrandCross);
          else if (stackSpawnType == CubeType.ColorBomb)
          {
            ProcessTargetCube(LevelData.TARGET_TYPE.CrossColor);
            // A combine is posted through the social helper only when both the server user and the
            // social helper are logged in. Only the results that involve a ColorBomb are posted.
            if (ServerUserManager.inst.IsLoggedIn && ServerUserManager.inst.SocialHelper.IsLoggedIn)
            {
              ((FacebookHelper)ServerUserManager.inst.SocialHelper).FacebookPostCombineBomb(CubeType.CrossColor, ServerUserManager.inst.fbUser.Name);
            }

            // For CrossColor, the overridden types are written onto the board cubes, and
            // CheckBombCubeSequence runs for each of those tiles. The overrides are then cleared,
            // so later reads fall back to the stored types.
            randomCrossColorBomb.Clear();
            if (ChangingCubeTypeList != null)
            {
              foreach (KeyValuePair<int, CubeType> keyValue in ChangingCubeTypeList)
              {
                // The dictionary key is a position hash, decoded back to x and y to find the tile.
                Vector2 cubePosition = GenericCube.FromHash(keyValue.Key);
                NormalBoardTile tile = (NormalBoardTile)boardData.TileList[(int)cubePosition.y][(int)cubePosition.x];
                ((GenericCube)(tile.LayerCubeData[1])).Type = keyValue.Value;
                CheckBombCubeSequence(tile);
              }
            }

            ChangingCubeTypeList.Clear();
          }
        }
        else if (stackBombType >= CubeType.NormalSRoller && stackBombType <= CubeType.TimeRoller)
        {
          if (stackSpawnType >= CubeType.NormalSRoller && stackSpawnType <= CubeType.TimeRoller)
            ProcessTargetCube(LevelData.TARGET_TYPE.LargeSurroundBomb);
          else if (stackSpawnType == CubeType.ColorBomb)
          {
            ProcessTargetCube(LevelData.TARGET_TYPE.DoubleColor);
            if (ServerUserManager.inst.IsLoggedIn && ServerUserManager.inst.SocialHelper.IsLoggedIn)
            {
              ((FacebookHelper)ServerUserManager.inst.SocialHelper).FacebookPostCombineBomb(CubeType.DoubleColor, ServerUserManager.inst.fbUser.Name);
            }
          }
          else if (stackSpawnType >= CubeType.NormalCRoller && stackSpawnType <= CubeType.GrandC)
            ProcessTargetCube(LevelData.TARGET_TYPE.GrandCross);
        }
        else if (stackBombType == CubeType.ColorBomb)
        {
          if (stackSpawnType >= CubeType.NormalSRoller && stackSpawnType <= CubeType.TimeRoller)
          {
            ProcessTargetCube(LevelData.TARGET_TYPE.DoubleColor);
            if (ServerUserManager.inst.IsLoggedIn && ServerUserManager.inst.SocialHelper.IsLoggedIn)
            {
              ((FacebookHelper)ServerUserManager.inst.SocialHelper).FacebookPostCombineBomb(CubeType.DoubleColor, ServerUserManager.inst.fbUser.Name);
            }
          }
          else if (stackSpawnType == CubeType.ColorBomb)
          {
            ProcessTargetCube(LevelData.TARGET_TYPE.ScreenBomb);
            if (ServerUserManager.inst.IsLoggedIn && ServerUserManager.inst.SocialHelper.IsLoggedIn)
            {
              ((FacebookHelper)ServerUserManager.inst.SocialHelper).FacebookPostCombineBomb(CubeType.ScreenBomb, ServerUserManager.inst.fbUser.Name);
            }
          }
          else if (stackSpawnType >= CubeType.NormalCRoller && stackSpawnType <= CubeType.GrandC)
          {
            ProcessTargetCube(LevelData.TARGET_TYPE.CrossColor);
            if (ServerUserManager.inst.IsLoggedIn && ServerUserManager.inst.SocialHelper.IsLoggedIn)
            {
              ((FacebookHelper)ServerUserManager.inst.SocialHelper).FacebookPostCombineBomb(CubeType.CrossColor, ServerUserManager.inst.fbUser.Name);
            }

            randomCrossColorBomb.Clear();
            if (ChangingCubeTypeList != null)
            {
              foreach (KeyValuePair<int, CubeType> keyValue in ChangingCubeTypeList)
              {
                Vector2 cubePosition = GenericCube.FromHash(keyValue.Key);
                NormalBoardTile tile = (NormalBoardTile)boardData.TileList[(int)cubePosition.y][(int)cubePosition.x];
                ((GenericCube)(tile.LayerCubeData[1])).Type = keyValue.Value;
                CheckBombCubeSequence(tile);
              }
            }

            ChangingCubeTypeList.Clear();
          }
        }

      }

      // Swap booster mode handles every tap here and returns, so no move is spent and nothing is
      // scored.
      if (isSwapingCubeBooster)
      {
        if (PathList[0].LineAnchorObject != null)
        {
          pathPool.Despawn(PathList[0].LineAnchorObject);
          PathList[0].LineAnchorObject = null;
        }

        // Tapping a tile that is already selected deselects it and cancels the swap effect;
        // otherwise the tile is added to the selection.
        if (swapingCube.Contains(PathList[0].PositionInBoard))
        {
          swapingCube.Remove(PathList[0].PositionInBoard);
          SFXManager.inst.ClearSwitchCubeFx();
          AudioManager.inst.PlayBoardSfx(BOARD_SFX.PORTAL_CANCLE, 0);
          ResetPathTileList();
        }
        else
        {
          swapingCube.Add(PathList[0].PositionInBoard);

          if (swapingCube.Count == 1)
          {
            SFXManager.inst.PlaySwitchCubeFx((NormalBoardTile)PathList[0], true);
            AudioManager.inst.PlayBoardSfx(BOARD_SFX.PORTAL_ENGAGE, 0);
          }

          // A second selected tile triggers the switch booster; the swapingCube list is left for
          // ResultSwitchTwoFruits to handle.
          if (swapingCube.Count == 2)
          {
            BoosterManager.inst.UseInGameBooster(BoosterTypeDef.SwitchTwoFruits, ResultSwitchTwoFruits, Main.inst.currentLevelData);
          }

          ResetPathTileList();
        }
        return;
      }

      if (PathList.Count == 1 && isRemoveingCubeBooster)
      {
        GameSceeneManager.inst.Pause();
        BoosterManager.inst.UseInGameBooster(BoosterTypeDef.RemoveOneFruit, ResultRemoveOneFruit, Main.inst.currentLevelData);
        return;
      }

      // A combined two-tile path also reaches this branch, because its count is 2.
      if (PathList.Count >= 2 || isRemoveingCubeBooster)
      {
        // Requests a chocolate spawn next turn by default; destroying a chocolate through radiance
        // below turns this off again.
        isSpawnChocolateNextTurn = true;

        UpdateChangingCube();

        // The tutorial can veto a move. Keys are built from the level id and path length: level 5
        // with a 3-tile path checks "Level5GamePlay" and "CubeDestroy3". A vetoed move is
        // cancelled with no cost.
        if (!TutorialManager.inst.IsInputValid("Level" + Main.inst.currentLevelData.id + "GamePlay", "CubeDestroy" + PathList.Count))
        {
          CubeManager.inst.SetAllAnimState(ANIM_STATE.IDLE);
          ResetPathTileList();
          return;
        }

        TutorialManager.inst.PushEvent("Level" + Main.inst.currentLevelData.id + "GamePlay", "CubeDestroy" + PathList.Count);

        int doubleScoreCount = 0;
        if (isAlreadyShowHint)
        {
          ResetShowHint();
        }



        // Promotes the blast data prepared while the path was drawn into the live fields that the
        // bomb processing reads.
        StartTileBlast = TempStartTileBlast;
        // An empty sequence only where the drawing prepared no start blast.
        if (StartTileBlast == null)
          StartTileBlast = new BombNoneSequenceData();
        BombSequencePool = TempBombSequencePool;

        // ToList copies the blast tiles, so the ResetPathTileList call at the end, which clears
        // TileBlastList, does not empty this list.
        TilePathBombSequenceList = TileBlastList.ToList();

        CubeConfig cubeConfig;

        foreach (GenericBoardTileData tile in PathList)
        {
          if (tile is NormalBoardTile)
          {
            Transform tileTrans = tile.TileSceneObject.transform;
            if (tile.LayerCubeData[1] == null)
              continue;
            int cubeType = (int)tile.LayerCubeData[1].Type;
            GenericCube cube;

            // The middle cube is scored and destroyed only when layer 0 of its tile is empty at
            // the time of the check. Cubes in the other layers are destroyed in every case.
            foreach (TileLayer layer in tileLayerArray)
            {
              cube = tile.LayerCubeData[(int)layer];

              if (cube == null)
                continue;

              if (layer == TileLayer.Mid)
              {
                if (tile.LayerCubeData[0] == null)
                {
                  cubeConfig = CubeManager.inst.cubeConfigList[tile.LayerCubeData[(int)layer].TypeId];
                  // A special cube scores its CombineScore times scoreMultiplier at once, with its
                  // own floating text. Normal gems are summed into doubleScoreCount and shown once
                  // at the end.
                  if ((int)tile.LayerCubeData[(int)layer].Type > (int)CubeType.CUBETYPE_NORMAL_GEM_6)
                  {
                    if (cubeConfig.CombineScore > 0)
                    {
                      SFXManager.inst.PlayTextFX(TEXT_FX_TYPE.WHAT, (tile.TileSceneObject).transform.position.x, (tile.TileSceneObject).transform.position.y, (cubeConfig.CombineScore * scoreMultiplier).ToString());
                    }

                    Score += (int)(cubeConfig.CombineScore * scoreMultiplier);
                  }
                  else
                  {
                    //for choose special fruit
                    if (!TileNoneScoreList.Contains(tile))
                    {
                      // The normal gem score is scaled by a multiplier chosen from the path
                      // length. For example, a score of 10 with a multiplier of 2 adds 20 to the
                      // running sum.
                      doubleScoreCount += (int)(cubeConfig.CombineScore * GameConfig.inst.GetScoreMultiply(PathList.Count));
                    }
                    else
                    {
                      TileNoneScoreList.Remove(tile);
                    }
                  }

                  // Type values of 6 and above pick their effect by matching substrings of the
                  // enum name. Lower values play the fruit effect instead.
                  if (cubeType >= 6)
                  {
                    if (tile.LayerCubeData[(int)layer].Type.ToString().Contains("SurroundBomb"))
                    {
                      // Streak effects are suppressed during a combine, since the combined bomb
                      // plays its own sequence.
                      if (!isCombine)
                        SFXManager.inst.PlayStreakFX(STREAK_FX_TYPE.SURROUND, (tileTrans).position.x, (tileTrans).position.y);
                    }
                    else if (tile.LayerCubeData[(int)layer].Type.ToString().Contains("HBomb"))
                    {
                      if (!isCombine)
                        SFXManager.inst.PlayStreakFX(STREAK_FX_TYPE.HORISONTAL, (tileTrans).position.x, (tileTrans).position.y);
                    }
                    else if (tile.LayerCubeData[(int)layer].Type.ToString().Contains("VBomb"))
                    {
                      if (!isCombine)
                        SFXManager.inst.PlayStreakFX(STREAK_FX_TYPE.VERTICAL, (tileTrans).position.x, (tileTrans).position.y);
                    }
                    else if (tile.LayerCubeData[(int)layer].Type == CubeType.ColorBomb)
                    {
                      // A color bomb draws sparks from its tile to each tile in its sequence that
                      // is not part of the path itself.
                      if (BombSequencePool.ContainsKey(tile.PositionHash))
                      {
                        IBombSequence bombRemove = BombSequencePool[tile.PositionHash];

                        if (!isCombine)
                          SFXManager.inst.PlayStreakFX(STREAK_FX_TYPE.COLOR, (tileTrans).position.x, (tileTrans).position.y, MAXRESET_COUNT);

                        foreach (GenericBoardTileData tileSequence in bombRemove.TileList)
                        {
                          if (tileSequence is NormalBoardTile)
                          {
                            if (!PathList.Contains(tileSequence) && !isCombine)
                              SFXManager.inst.PlaySparkEffect((NormalBoardTile)tile, (NormalBoardTile)tileSequence, tileSequence.LayerCubeData[1].Type, tileSequence.LayerCubeData[1].Type);
                          }
                        }
                      }
                    }
                    else if (tile.LayerCubeData[(int)layer].Type.ToString().Contains("Time"))
                    {
                      SFXManager.inst.PlaySpriteFX(SPRITE_FX_TYPE.BOOM, tileTrans.position.x, tileTrans.position.y);
                    }
                  }
                  else
                  {
                    SFXManager.inst.PlayFruitFX(cubeType, tileTrans.position.x, tileTrans.position.y, true, true);
                  }
                  cube.Destroy();

                  AchievementManager.SendEventMessage(AchievementEventDefinition.EventDataType.SliceCubes, cube.Type.ToString());

                  if (OnCubeDestroy != null)
                  {
                    OnCubeDestroy(cube.Type);
                  }

                  // Any path tile that owns a prepared bomb sequence queues it in ProcessBombList
                  // and marks that a bomb was destroyed this turn.
                  if (BombSequencePool != null && BombSequencePool.ContainsKey(tile.PositionHash))
                  {
                    isDestroyBombLastTurn = true;
                    ProcessBombList.Add(BombSequencePool[tile.PositionHash]);
                  }
                }
              }
              else
              {
                if ((int)layer == 0 && tile.LayerCubeData[(int)layer].Type == CubeType.Cage)
                {
                  SFXManager.inst.PlayIceBreak(ICE_FX_TYPE.ICE_CAGE, (tileTrans).position.x, (tileTrans).position.y);
                  AudioManager.inst.PlayBoardSfx(BOARD_SFX.FLAKE_CRACK, 0);
                }
                // Cubes outside the middle layer add their base CombineScore with no path-length
                // multiplier, subject to the same one-shot TileNoneScoreList exemption.
                cubeConfig = CubeManager.inst.cubeConfigList[tile.LayerCubeData[(int)layer].TypeId];

                if (!TileNoneScoreList.Contains(tile))
                {
                  doubleScoreCount += cubeConfig.CombineScore;
                }
                else
                {
                  TileNoneScoreList.Remove(tile);
                }


                cube.Destroy();
              }

            }
          }
        }

        // Walks back from the end of the path past special cubes to find the last plain gem,
        // stopping at index 0. The summed score text is placed over that gem.
        int lastCubeIndx = PathList.Count - 1;
        while ((int)PathList[lastCubeIndx].LayerCubeData[1].Type > (int)CubeType.CUBETYPE_NORMAL_GEM_6)
        {
          lastCubeIndx--;
          if (lastCubeIndx <= 0)
            break;
        }

        // The summed score is multiplied by scoreMultiplier once, here. Example: a sum of 30 with
        // a multiplier of 2 adds 60 to Score and shows "60".
        if (doubleScoreCount > 0)
        {
          Score += (int)(doubleScoreCount * scoreMultiplier);
          SFXManager.inst.PlayTextFX(TEXT_FX_TYPE.WHAT, (PathList[lastCubeIndx].TileSceneObject).transform.position.x, (PathList[lastCubeIndx].TileSceneObject).transform.position.y, (doubleScoreCount * scoreMultiplier).ToString());
        }


        // Radiance victims that were also in the path are excluded, because they have already been
        // destroyed and scored above.
        List<GenericBoardTileData> radianceList = TileDrawRadiantList.Except(PathList).ToList();

        int scoreRDBonus = 0;


        foreach (GenericBoardTileData tile in radianceList)
        {
          if (tile is NormalBoardTile)
          {
            // The bonus is reset for each radiant tile, so each tile shows its own score text.
            scoreRDBonus = 0;

            Transform tileTrans = tile.TileSceneObject.transform;
            int cubeType = (int)tile.LayerCubeData[1].Type;
            GenericCube cube;

            foreach (TileLayer layer in tileLayerArray)
            {
              cube = tile.LayerCubeData[(int)layer];

              if (cube == null)
                continue;

              if (layer == TileLayer.Mid)
              {
                // Clearing a chocolate by radiance cancels the spawn requested above and sets
                // chocolateMakerCount to 1.
                if (tile.LayerCubeData[1].Type == CubeType.Chocolate)
                {
                  isSpawnChocolateNextTurn = false;
                  chocolateMakerCount = 1;
                }

                if ((int)tile.LayerCubeData[1].Type >= 53 && (int)tile.LayerCubeData[1].Type <= 54)//RoundedCube
                {
                  SFXManager.inst.PlaySpriteFX(SPRITE_FX_TYPE.BOOMWHITE, (tileTrans).position.x, (tileTrans).position.y);

                  if (tile.LayerCubeData[1].Type == CubeType.CrackedIceMaker)
                  {
                    SFXManager.inst.PlayIceBreak(ICE_FX_TYPE.ICE_MAKER, (tileTrans).position.x, (tileTrans).position.y);
                    AudioManager.inst.PlayBoardSfx(BOARD_SFX.FLAKE_CRACK, 0);
                  }
                }
                else if (tile.LayerCubeData[1].Type != CubeType.BossTile)
                {
                  SFXManager.inst.PlaySpriteFX(SPRITE_FX_TYPE.BOOM, (tileTrans).position.x, (tileTrans).position.y);
                }

                cubeConfig = CubeManager.inst.cubeConfigList[tile.LayerCubeData[1].TypeId];
                scoreRDBonus += cubeConfig.CombineScore;

                if (OnCubeDestroy != null)
                {
                  OnCubeDestroy(cube.Type);
                }

                cube.Destroy();
              }
            }

            if (scoreRDBonus != 0)
            {
              SFXManager.inst.PlayTextFX(TEXT_FX_TYPE.WHAT, (tileTrans).position.x, (tileTrans).transform.position.y, (scoreRDBonus * scoreMultiplier).ToString());
              Score += (int)(scoreRDBonus * scoreMultiplier);
            }
          }
        }

        // A move is spent only in moves-limited levels, and the countdowns and time bombs are
        // advanced by one step together.
        if (Main.inst.currentLevelData.constraint == LevelData.LEVEL_CONSTRAINT.MOVES)
        {
          GameConstraint--;
          MoveUsed++;
          mineFactoryCountDown--;

          CubeManager.inst.UpdateTimeBomb(-1);
        }

        if (IsPumpkinType(PathList[0].LayerCubeData[1].Type))
        {
          AudioManager.inst.PlayBoardSfx(BOARD_SFX.PUMPKIN_COMBINE, 0);
        }
        else
        {
          AudioManager.inst.PlayBoardSfx(BOARD_SFX.COMBINE1, 0);
        }
        AudioManager.inst.PlayCrunchFruitSfx(PathList[0].LayerCubeData[1].Type);

        // These flags start the end-of-turn delay timers from zero so the following board updates
        // wait for the destroy effects.
        isDelayAfterDestroyPathLine = true;
        isUpdateHintLastMove = false;
        isEndingTurn = true;
        currentDelayCount = 0;
        isDelayAfterCrossCube = true;
        currentDelayCrossCount = 0;
      }
      else
      {
        // Reached only by a single-tile path with no booster active, so only a cancel sound plays.
        if (IsPumpkinType(PathList[0].LayerCubeData[1].Type))
        {
          AudioManager.inst.PlayBoardSfx(BOARD_SFX.PUMPKIN_DESELECT, 0);
        }
        else
        {
          AudioManager.inst.PlayBoardSfx(BOARD_SFX.DRAWCANCELLED, 0);
        }
      }

      // Combo spawning is gated like combining: it applies once the last unlocked level is above
      // 2, or on the level with id 2.
      if (PathList.Count >= NoOfCubeCombo && (UserInfoManager.UserInfo.GetLastUnlockedLevel(true) > 2 || GameSceeneManager.inst.CurrentLevelData.id == 2))
      {
        // The direction points from the last tile back to the one before it. If the last tile is
        // (4,5) and the previous one is (4,4), dir is (0,-1); x is 0, so a VBomb is chosen. Any
        // diagonal step gives a SurroundBomb.
        var dir = PathList[PathList.Count - 2].PositionInBoard - PathList[PathList.Count - 1].PositionInBoard;
        var pos = PathList[PathList.Count - 1].PositionInBoard;
        GenericCube cubeTmp = boardData.TileList[(int)pos.y][(int)pos.x].LayerCubeData[1];
        var bombType = PathList[PathList.Count - 1].LayerCubeData[1].Type.ToString();
        // A bomb at the end of the path is mapped back to its plain cube name, so the suffix
        // appended below is not added to a name that already has one.
        if (PathList[PathList.Count - 1].LayerCubeData[1].Type >= CubeType.NormalSurroundBomb &&
            PathList[PathList.Count - 1].LayerCubeData[1].Type <= CubeType.TimeRoller)
        {
          bombType = CubeManager.ChangeBombTypeToNormal(PathList[PathList.Count - 1].LayerCubeData[1].Type).ToString();
        }

        MessageData data = new MessageData();
        data.EventType = 0;
        data.Data = new List<object>();
        // The message carries the spawn position first and the bomb type second, with EventType 0.
        data.Data.Add(PathList[PathList.Count - 1].PositionInBoard);
        if (PathList.Count >= NoOfCubeCombo && PathList.Count < NoOfCubeComboColorBomb)
        {
          // A color bomb at the end of the path is not a valid name base, so the type found by
          // CheckCubeTypeInPathList is used when it returns something other than -1.
          if (bombType.ToLowerInvariant() == "colorbomb")
            {
                var checkCube = CheckCubeTypeInPathList();
                if (checkCube != -1)
                    bombType = ((CubeType)checkCube).ToString();
            }
          
          // Enum.Parse throws if the base name plus suffix is not a CubeType member, so every cube
          // type that can end a combo path needs matching SurroundBomb, VBomb and HBomb members.
          if (dir.x != 0 && dir.y != 0)
            data.Data.Add((CubeType)Enum.Parse(typeof(CubeType), bombType + "SurroundBomb"));
          else if (dir.x == 0)
            data.Data.Add((CubeType)Enum.Parse(typeof(CubeType), bombType + "VBomb"));
          else
            data.Data.Add((CubeType)Enum.Parse(typeof(CubeType), bombType + "HBomb"));

          if (IsPumpkinType(PathList[PathList.Count - 1].LayerCubeData[1].Type))
          {
            AudioManager.inst.PlayBoardSfx(BOARD_SFX.PUMPKIN_COMBINE, 0);
          }
          else
          {
            AudioManager.inst.PlayBoardSfx(BOARD_SFX.COMBINE2, 0);
          }
        }
        else if (PathList.Count >= NoOfCubeComboColorBomb)
        {
          data.Data.Add((CubeType)Enum.Parse(typeof(CubeType), "ColorBomb"));

          if (IsPumpkinType(PathList[PathList.Count - 1].LayerCubeData[1].Type))
          {
            AudioManager.inst.PlayBoardSfx(BOARD_SFX.PUMPKIN_COMBINE, 0);
          }
          else
          {
            AudioManager.inst.PlayBoardSfx(BOARD_SFX.COMBINE3, 0);
          }
        }
        boardMessageData.Add(data);
        isDelayAfterDestroyPathLine = true;
        currentDelayCount = 0;
      }

      // Chain-link progress is updated with the path length for every outcome that reaches this
      // point, including cancelled single taps.
      UpdateChainLinkObjetive(PathList.Count);
      CubeManager.inst.SetAllAnimState(ANIM_STATE.IDLE);
      ResetPathTileList();
    }

  }
}
