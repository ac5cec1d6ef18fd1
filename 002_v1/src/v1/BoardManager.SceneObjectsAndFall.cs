/*
 * Handles the cube side of each board update and builds the board's scene objects.
 * ProcessSpawnCreep spreads chocolate by one cube per call. ScanBoardForCrossTile drives falling:
 * it sweeps each column from the bottom row up, first asks FindCrossTile for a diagonal slide
 * target and then asks FindUpperTile to pull a cube straight down into an empty slot, moving cube
 * references in boardData.TileList (always indexed [y][x]) and starting their animations. The scan
 * shares the per-column drop and bottom rows, tmpMoveBlockPosition, _slideAvaliableAtColumn and
 * isFallToLeftSide with these helpers. GenerateBoardTranformInScene spawns tile, portal, teleport
 * and mine-factory objects and calls CenterBoard before it applies shareScale and the offsets,
 * which GenerateAllCubeTranformInScene later reuses for the cube, bomb and consequence roots.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

#endregion 

namespace v1 {
public partial class BoardManager : MonoBehaviour {

	#region Update Method

	/// <summary>
	/// Turns one cube next to an existing chocolate into chocolate, then clears
	/// isSpawnChocolateNextTurn so it spreads once per flagged turn. It does nothing while bombs
	/// are queued or the bomb delay runs. If the board has no chocolate, ChocoMaker tiles become
	/// the source, but each call first spends one unit of chocolateMakerCount; with a count of 2,
	/// two calls return early and the third spreads.
	/// </summary>
	private void ProcessSpawnCreep() {
		if (!isSpawnChocolateNextTurn) return;

		var normalList = new List<NormalBoardTile>();
		var choMakerList = new List<NormalBoardTile>();

		// startCounter is still 0 during the scan below; it only becomes 1 when the makers must be
		// the sole source, so that the pass loop runs once over the maker list.
		var startCounter = 0;
		if (ProcessBombList.Count != 0 || isDelayForBombSequence)
			return;

		// Columns come from row 0's width, but rows stop at a fixed 9, so the board is taken to
		// have nine rows.
		for (var x = 0; x < boardData.TileList[0].Count; x++) {
			for (var y = startCounter; y < 9; y++) {
				if (boardData.TileList[y][x] is NormalBoardTile == false) continue;
				var tmpNormal = (NormalBoardTile) boardData.TileList[y][x];
				if (tmpNormal.LayerCubeData[1] == null) continue;
				if (tmpNormal.LayerCubeData[1].Type == CubeType.Chocolate)
					normalList.Add(tmpNormal);
				if (tmpNormal.LayerCubeData[1].Type == CubeType.ChocoMaker)
					choMakerList.Add(tmpNormal);
			}
		}

		if (normalList.Count <= 0) {
			//Spawn new Chocolate
			if (choMakerList.Count > 0) {
				if (chocolateMakerCount > 0) {
					chocolateMakerCount--;
					return;
				}

				normalList = choMakerList;
				startCounter = 1;
			} else {
				return;
			}
		}

		// Pass 0 tries the chocolate tiles; if none of them had a usable neighbour, pass 1 retries
		// with the maker tiles. The first successful conversion returns, so at most one cube
		// changes per call.
		for (var pass = startCounter; pass < 2; pass++) {
			foreach (var tmpTile in normalList) {
				var tmpTileList = new List<NormalBoardTile>();

				// Offsets with at least one of i or j equal to zero are tested, that is, the tile
				// itself and its four edge neighbours; diagonals are skipped.
				for (var i = -1; i <= 1; i++) {
					for (var j = -1; j <= 1; j++) {
						if (i != 0 && j != 0) continue;
						var tmpPos = new Vector2((int) tmpTile.PositionInBoard.x + i, (int) tmpTile.PositionInBoard.y + j);
						if (tmpPos.x < 0 || tmpPos.x >= 9 || tmpPos.y < 0 || tmpPos.y >= 9) continue;
						if (boardData.TileList[(int) tmpPos.y][(int) tmpPos.x] is NormalBoardTile == false) continue;
						var tileData = (NormalBoardTile) boardData.TileList[(int) tmpPos.y][(int) tmpPos.x];
						// A candidate needs a layer-1 cube, nothing in layer 0, and a type whose
						// enum value is not above Stone2.
						if (tileData.LayerCubeData[1] == null || tileData.LayerCubeData[0] != null ||
						    (int) tileData.LayerCubeData[1].Type > (int) CubeType.Stone2 ||
						    tileData.LayerCubeData[0] != null) continue;
						tmpTileList.Add(tileData);
					}
				}

				if (tmpTileList.Count <= 0) continue;

				var rndPos = Random.Range(0, tmpTileList.Count);
				var orginalCube = tmpTileList[rndPos].LayerCubeData[1];

				// If the cube being replaced is part of a pending swap, the swap effect and the
				// swap list are cleared and the cancel sound plays.
				if (swapingCube.Contains(orginalCube.PositionInBoard)) {
					SFXManager.inst.ClearSwitchCubeFx();
					swapingCube.Clear();
					AudioManager.inst.PlayBoardSfx(BOARD_SFX.PORTAL_CANCLE, 0f);
				}

				// The old cube's slot is freed at once so the chocolate can take it, while its
				// scene object is despawned only after the delay.
				StartCoroutine(DelayDespawnCube(orginalCube));

				tmpTileList[rndPos].LayerCubeData[1] = null;

				var chocolateCube = (NormalBoardTile) CubeManager.inst.SpawnCubeInTile(CubeType.Chocolate,
					tmpTileList[rndPos]);
				// The new chocolate sprite is reset to a local depth of -1.5 with no rotation
				// before its back and front animations start.
				chocolateCube.LayerCubeData[1].SceneObjectSprite.localPosition = new Vector3(0, 0, -1.5f);
				chocolateCube.LayerCubeData[1].SceneObjectSprite.localEulerAngles = Vector3.zero;
				chocolateCube.LayerCubeData[1].SceneObject.Find("back").GetComponent<tk2dAnimatedSprite>().Play("back");
				chocolateCube.LayerCubeData[1].SceneObjectSprite.GetComponent<tk2dAnimatedSprite>().Play("front");
				isSpawnChocolateNextTurn = false;
				return;
			}

			normalList = choMakerList;
		}
	}

	/// <summary>
	/// Despawns the given cube after MAXRESET_COUNT seconds, leaving it visible in the meantime.
	/// </summary>
	private IEnumerator DelayDespawnCube(GenericCube cube) {
		yield return new WaitForSeconds(MAXRESET_COUNT);
		CubeManager.inst.DeSpawnCube(cube);
	}

	/// <summary>
	/// Finds the nearest tile above (x, y) in the same column, no higher than the column's drop
	/// row, whose cube can fall into (x, y). It returns null if the column has no drop row, if the
	/// first occupied tile holds an immovable cube or has a layer-0 cover, or if an
	/// EmpthyBlockBoardTile comes first. Tiles of other kinds are passed over and the scan goes on.
	/// </summary>
	private GenericBoardTileData FindUpperTile(int boardPosX, int boardPosY) {
		if (cubeDropPointDictionary != null && cubeDropPointDictionary.ContainsKey(boardPosX)) {
			// When the asked row is the drop row itself, the layer-1 cube there has its scene
			// object despawned; the slot is not cleared here.
			if (boardPosY == cubeDropPointDictionary[boardPosX]) {
				if (boardData.TileList[boardPosY][boardPosX] is NormalBoardTile) {
					var tmpTarget = (NormalBoardTile) boardData.TileList[boardPosY][boardPosX];
					if (tmpTarget.LayerCubeData[1] != null && tmpTarget.LayerCubeData[1].SceneObject != null)
						CubeManager.inst.DeSpawnCube(tmpTarget.LayerCubeData[1]);
				}
			}

			// Example: drop row 0 and y = 4 check rows 3, 2, 1, 0. If row 3 is empty and row 2
			// holds a movable, uncovered cube, row 2 is returned. Rows below zero, possible when
			// the drop row is negative, are skipped.
			for (var y = boardPosY - 1; y >= cubeDropPointDictionary[boardPosX]; y--) {
				if (y >= 0) {
					if (boardData.TileList[y][boardPosX] is NormalBoardTile) {
						var tmpTarget = (NormalBoardTile) boardData.TileList[y][boardPosX];
						if (tmpTarget.LayerCubeData[1] != null) {
							var targetCubeConfig = CubeManager.inst.cubeConfigList[tmpTarget.LayerCubeData[1].TypeId];
							if (targetCubeConfig.IsMovable) {
								if (tmpTarget.LayerCubeData[0] != null)
									return null;
								return tmpTarget;
							}

							return null;
						}
					} else if (boardData.TileList[y][boardPosX] is EmpthyBlockBoardTile) {
						return null;
					}
				}
			}
		}

		return null;
	}

	#endregion

	#region Generate Scene Object

	/// <summary>
	/// Spawns a scene object for every normal or objective tile plus its portal, teleport and mine
	/// factory, then centres and scales the board root. ScanBoardBoundary grows the boundary fields
	/// and NormalTileCount is only increased here, so both build on whatever values they already
	/// held.
	/// </summary>
	private void GenerateBoardTranformInScene() {
		var boardTransform = GameObject.Find("1_BoardTile").transform;

		// The tile pool is fetched and parented to the board root only once; later calls reuse it.
		if (tilePool == null) {
			tilePool = PoolManager.Pools["TilePool"];
			tilePool.transform.parent = boardTransform;
			tilePool.transform.localScale = Vector3.one;
		}

		for (var y = 0; y < boardData.TileList.Count; y++) {
			for (var x = 0; x < boardData.TileList[y].Count; x++) {
				var tmpTile = boardData.TileList[y][x];

				// Only normal and objective tiles get scene objects or count toward the board
				// boundary.
				if (!(tmpTile is NormalBoardTile) && !(tmpTile is ObjectiveBoardTile)) continue;
				ScanBoardBoundary(x, y);
				NormalTileCount++;

				var tmpPosition = new Vector3(tmpTile.PositionInScene.x,
					tmpTile.PositionInScene.y,
					0);

				if (tmpTile is ObjectiveBoardTile) {
					// Objective tiles use TilePrefab[1] and normal tiles TilePrefab[0]; both are
					// then moved to local depth 20, behind the portal depth of 6.
					var objectiveTileObject = tilePool.Spawn(TilePrefab[1], tmpPosition, Quaternion.identity).transform;
					objectiveTileObject.localScale = Vector3.one;
					tmpPosition = new Vector3(tmpTile.PositionInScene.x,
						tmpTile.PositionInScene.y, 20);
					objectiveTileObject.localPosition = tmpPosition;
					boardData.TileList[y][x].TileSceneObject = objectiveTileObject;
				} else {
					var normalTileObject = tilePool.Spawn(TilePrefab[0], tmpPosition, Quaternion.identity).transform;
					normalTileObject.localScale = Vector3.one;
					tmpPosition = new Vector3(tmpTile.PositionInScene.x,
						tmpTile.PositionInScene.y, 20);
					normalTileObject.localPosition = tmpPosition;
					boardData.TileList[y][x].TileSceneObject = normalTileObject;
				}

				if (tmpTile.PortalData != null) {
					Transform tmpPortal;
					tmpPosition = new Vector3(tmpTile.PositionInScene.x,
						tmpTile.PositionInScene.y, 6);

					// A portal-in sprite is shifted 40 units down; any other portal shifts 40 up
					// and 125 toward the camera on z.
					if (tmpTile.PortalData is PortalIn) {
						tmpPortal = tilePool.Spawn(PortalPrefab[0], tmpPosition, Quaternion.identity).transform;
						tmpPosition += new Vector3(0, -40, 0);
					} else {
						tmpPortal = tilePool.Spawn(PortalPrefab[1], tmpPosition, Quaternion.identity).transform;
						tmpPosition += new Vector3(0, 40, -125);
					}

					tmpPortal.localScale = Vector3.one;
					tmpPortal.localPosition = tmpPosition;

					boardData.TileList[y][x].PortalData.SceneObject = tmpPortal;
				}

				if (tmpTile.TeleportData != null) {
					Transform tmpTeleport;
					tmpPosition = new Vector3(tmpTile.PositionInScene.x,
						tmpTile.PositionInScene.y, 6);

					// The group id's position in the lowercase alphabet picks the colour, so group
					// 'a' uses TeleportColors[0] and 'c' uses [2]. Ids must be lowercase letters,
					// since anything else gives index -1.
					var alpha = "abcdefghijklmnopqrstuvwxyz";
					var colorIndex = alpha.ToList().FindIndex(ch => ch == tmpTile.TeleportData.TeleportGroupId);

					tmpTeleport = tilePool.Spawn(TeleportPrefab, tmpPosition, Quaternion.identity).transform;
					tmpTeleport.Find("Anim/Sprite").GetComponent<tk2dAnimatedSprite>().color = TeleportColors[colorIndex];
					tmpTeleport.Find("Anim/Highlight").GetComponent<tk2dAnimatedSprite>().color =
						TeleportHighlightColors[colorIndex];
					tmpTeleport.localScale = Vector3.one;
					tmpTeleport.localPosition = tmpPosition;

					boardData.TileList[y][x].TeleportData.SceneObject = tmpTeleport;
				}

				if (tmpTile.MineFactoryData != null) {
					Transform tmpMinefactory;
					tmpPosition = new Vector3(tmpTile.PositionInScene.x, tmpTile.PositionInScene.y, 6);

					tmpMinefactory = tilePool.Spawn(MineFactoryPrefab, tmpPosition, Quaternion.identity).transform;
					// Mine factories are shown at 60 percent of their prefab size.
					tmpMinefactory.localScale = new Vector3(.6f, .6f, 1f);
					tmpMinefactory.localPosition = tmpPosition;

					boardData.TileList[y][x].MineFactoryData.SceneObject = tmpMinefactory;
				}
			}
		}

		// CenterBoard must run before shareScale and the offsets are read on the next lines.
		CenterBoard(topBoundary, bottomBoundary, leftBoundary, rightBoundary);
		isInitTile = true;
		boardTransform.localScale = new Vector3(shareScale, shareScale, 1);
		boardTransform.localPosition = new Vector3(offsetX, offsetY, 20);
		// The world z is set after the local position so that the board root ends at boardTileZPos
		// regardless of its parent's depth.
		boardTransform.position =
			new Vector3(boardTransform.position.x, boardTransform.position.y, boardTileZPos);
	}

	/// <summary>
	/// Spawns a cube for every entry in CubePoolList, outer index first; it does nothing if the
	/// board or its pool list is null.
	/// </summary>
	private void GenertateAllCubePoolInScene() {
		if (boardData != null && boardData.CubePoolList != null) {
			for (var x = 0; x < boardData.CubePoolList.Count; x++) {
				for (var y = 0; y < boardData.CubePoolList[x].Count; y++) {
					GenerateCubePoolInScene(x, y);
				}
			}
		}
	}

	private void RegenerateAllCubePoolInScene() {
	}

	/// <summary>
	/// Returns each listed cube to the cube manager; the list itself is left unchanged.
	/// </summary>
	private void DestroyCubeTransform(List<GenericCube> destroyList) {
		for (var x = 0; x < destroyList.Count; x++)
			CubeManager.inst.DeSpawnCube(destroyList[x]);
	}

	private void RegenerateAllCubePoolInSceneAtColumn(int x) {
	}

	/// <summary>
	/// Pool cubes are spawned at board position (0, 0).
	/// </summary>
	private void GenerateCubePoolInScene(int x, int y) {
		CubeManager.inst.SpawnCube(boardData.CubePoolList[x][y], new Vector2(0, 0));
	}

	/// <summary>
	/// One step of gravity. Columns go left to right and rows from the bottom up. For each normal
	/// tile, a cube may first slide diagonally to the tile FindCrossTile returns, and then an empty
	/// slot, including one just vacated, is filled from above by FindUpperTile. Because rows rise,
	/// a cube that drops into row y leaves a gap that the tiles above fill later in the same call,
	/// so a whole column can shift down one stage per call.
	/// </summary>
	private void ScanBoardForCrossTile() {
		if (boardData == null) return;
		var ybound = boardData.TileList.Count;
		// Holds the diagonal destinations used in this call, so a cube that has just slid into a
		// tile is not slid again when the scan reaches that tile.
		tmpMoveBlockPosition.Clear();

		for (var x = 0; x < boardData.TileList[0].Count; x++) {
			for (var y = ybound - 1; y >= 0; y--) {
				if (boardData.TileList[y][x] is NormalBoardTile == false) continue;
				var seekTile = (NormalBoardTile) boardData.TileList[y][x];
				if (seekTile.LayerCubeData[1] != null &&
				    seekTile.LayerCubeData[1].SceneObject != null &&
				    tmpMoveBlockPosition.Contains(seekTile.PositionInBoard) == false) {
					var crossTile =
						(NormalBoardTile) FindCrossTile((int) seekTile.PositionInBoard.x,
							(int) seekTile.PositionInBoard.y);
					
					if (crossTile != null) {
						if (!tmpMoveBlockPosition.Contains(crossTile.PositionInBoard))
							tmpMoveBlockPosition.Add(crossTile.PositionInBoard);

						var tmpScreenPosition = crossTile.PositionInScene;

						// The fall time comes from the vertical scene distance between the two
						// tiles, so slides and straight drops over the same height take the same
						// time.
						var distance = seekTile.PositionInScene.y - crossTile.PositionInScene.y;
						var arriveTime = PhysicsUtil.GetTimeFromDistance(distance);
						var cubeConfig = CubeManager.inst.cubeConfigList[seekTile.LayerCubeData[1].TypeId];
						
						// A slide only starts for an uncovered, movable cube that has no pending
						// output messages and is not already animating.
						if (seekTile.LayerCubeData[1] != null 
						    && seekTile.LayerCubeData[0] == null 
						    && seekTile.LayerCubeData[1].OutputMessageList.Count == 0
						    && cubeConfig.IsMovable) {
							
							var tmpTransition = seekTile.LayerCubeData[1].SceneObjectTransition;
							if (AnimationDriver.IsMoving(tmpTransition) == false) {
								RemoveSlideDictionaryStatus(seekTile.LayerCubeData[1]);
								RemoveSlideDictionaryStatus(crossTile.PositionHash);
								
								// The animation target is pushed 50 units back on z from the
								// tile's scene position.
								tmpScreenPosition += new Vector3(0, 0, 50);

								AnimationDriver.SetupMovingSprite(tmpTransition, tmpScreenPosition, arriveTime, Mathf.Lerp);
								cubeAnimList.Add(seekTile.LayerCubeData[1]);

								var targetX = (int) crossTile.PositionInBoard.x;
								var targetY = (int) crossTile.PositionInBoard.y;

								// The cube reference moves to the destination slot and the source
								// slot is cleared, so the board data is updated at once while the
								// sprite is still moving.
								seekTile.LayerCubeData[1].SetBoardPosition(targetX, targetY);
								((NormalBoardTile) boardData.TileList[targetY][targetX]).LayerCubeData[1] =
									seekTile.LayerCubeData[1];
								((NormalBoardTile) boardData.TileList[targetY][targetX]).LayerCubeData[1]
									.SetBoardPosition(targetX, targetY);

								seekTile.LayerCubeData[1] = null;
								currentHintCount = 0;
							}

						}
					}
				}

				// Also runs for a tile emptied by the slide just above, so the gap is refilled in
				// the same step.
				if (seekTile.LayerCubeData[1] == null) {
					var tmpScreenPosition = seekTile.PositionInScene;
					var upperTile =
						(NormalBoardTile) FindUpperTile((int) seekTile.PositionInBoard.x,
							(int) seekTile.PositionInBoard.y);
					if (upperTile != null) {
						var distance = upperTile.PositionInScene.y - seekTile.PositionInScene.y;
						var arriveTime = PhysicsUtil.GetTimeFromDistance(distance);

						// The cube above must still have a scene object and no pending output
						// messages; a cube that is already moving is left for a later call.
						if (upperTile.LayerCubeData[1] != null &&
						    upperTile.LayerCubeData[1].SceneObject != null &&
						    upperTile.LayerCubeData[1].OutputMessageList.Count == 0) {
							var tmpTransition = upperTile.LayerCubeData[1].SceneObjectTransition;
							if (AnimationDriver.IsMoving(tmpTransition) == false) {
								RemoveSlideDictionaryStatus(upperTile.LayerCubeData[1]);
								RemoveSlideDictionaryStatus(seekTile.PositionHash);
								
								tmpScreenPosition += new Vector3(0, 0, 50);

								AnimationDriver.SetupMovingSprite(tmpTransition, tmpScreenPosition, arriveTime, Mathf.Lerp);
								cubeAnimList.Add(upperTile.LayerCubeData[1]);

								upperTile.LayerCubeData[1].SetBoardPosition(x, y);
								((NormalBoardTile) boardData.TileList[y][x]).LayerCubeData[1] =
									upperTile.LayerCubeData[1];
								((NormalBoardTile) boardData.TileList[y][x]).LayerCubeData[1].SetBoardPosition(x, y);

								upperTile.LayerCubeData[1] = null;
								// A straight drop also resets the hint state, and
								// AddMoveMentRangeStatus receives the source and destination
								// columns and rows.
								isUpdateHintLastMove = false;
								currentHintCount = 0;
								AddMoveMentRangeStatus(boardData.TileList[y][x].LayerCubeData[1],
									seekTile.PositionInBoard.x,
									upperTile.PositionInBoard.x,
									seekTile.PositionInBoard.y,
									upperTile.PositionInBoard.y,
									false);
							}

						}
					}
				}
			}
		}
	}

	// FIND A TILE THAT CROSS 
	private GenericBoardTileData FindCrossTile(int boardPosX, int boardPosY) {
		// Returns a diagonal target for the cube at (x, y): the empty tile at row y+1 in column
		// x-1 or x+1, which must also be marked true in _slideAvaliableAtColumn. Otherwise it
		// returns null. It only applies above the column's bottom row. upperTile records whether
		// straight-down supply from above is blocked, and leftTile and rightTile record obstacles
		// beside the cube.
		if (cubeDropPointDictionary != null &&
		    cubeButtomPointDictionary != null &&
		    (boardData.TileList[boardPosY][boardPosX] is NormalBoardTile)) {
			var crossTile = (NormalBoardTile) boardData.TileList[boardPosY][boardPosX];
			if (boardPosY < cubeButtomPointDictionary[boardPosX]) {
				GenericBoardTileData upperTile = null;
				// UPPER SIDE OF THE TILE
				if (boardPosY != 0) {
					if (cubeDropPointDictionary[boardPosX] >= 0) {
						// The scan starts at the cube's own row, so an immovable cube on the tile
						// itself also counts as a block. Setting y to the drop row ends the loop
						// after the next decrement. An EmpthyBlockBoardTile records a block but
						// does not end the scan.
						for (var y = boardPosY; y >= cubeDropPointDictionary[boardPosX]; y--) {
							if (boardData.TileList[y][boardPosX] is NormalBoardTile) {
								var tmpTarget = (NormalBoardTile) boardData.TileList[y][boardPosX];
								if (tmpTarget.LayerCubeData[1] != null) {
									var tmpCubeConfig = CubeManager.inst.cubeConfigList[tmpTarget.LayerCubeData[1].TypeId];
									if (!tmpCubeConfig.IsMovable) {
										upperTile = tmpTarget;
										y = cubeDropPointDictionary[boardPosX];
									} else if (tmpTarget.LayerCubeData[0] != null) {
										var tmpTargetSaver = CubeManager.inst.cubeConfigList[tmpTarget.LayerCubeData[0].TypeId];
										if (!tmpTargetSaver.IsMovable) {
											upperTile = tmpTarget;
											y = cubeDropPointDictionary[boardPosX];
										}
									}
								}
							} else if (boardData.TileList[y][boardPosX] is EmpthyBlockBoardTile) {
								upperTile = boardData.TileList[y][boardPosX];
							}
						}
					} else {
						// A negative drop row means the column has no drop row of its own. A
						// column with a portal counts as blocked only when the portal-in tile has
						// a layer-0 cover; with no portal, the column counts as blocked.
						var portalId = PortalManager.GetPortalIdAtColumn(boardPosX);
						if (portalId != -1) {
							var portalPos = PortalManager.GetPortalInPosition(portalId);
							if (portalPos != null) {
								var xPos = Convert.ToInt32(portalPos.Value.x);
								var yPos = Convert.ToInt32(portalPos.Value.y);

								var relatedTile = (NormalBoardTile) boardData.TileList[yPos][xPos];


								if (relatedTile.LayerCubeData[0] != null) {
									upperTile = crossTile;
								} else {
									upperTile = null;
								}
							}
						} else {
							upperTile = crossTile;
						}
					}
				}

				GenericBoardTileData leftTile = null;
				if (boardPosX != 0) {
					var neighbourDropPoint = -1;
					if (cubeDropPointDictionary.ContainsKey(boardPosX - 1)) {
						neighbourDropPoint = cubeDropPointDictionary[boardPosX - 1];
						var cubeBasePoint = cubeDropPointDictionary[boardPosX];
						// When the cube sits on its column's drop row and the neighbour column's
						// drop row is higher (smaller) or -1, the neighbour is checked one row up.
						// boardPosY is changed in place, so the right-side check and the row-0
						// test further down see the adjusted row.
						if (cubeBasePoint > neighbourDropPoint || neighbourDropPoint == -1) {
							if (boardPosY > 0) {
								if (boardPosY == cubeBasePoint) {
									boardPosY--;
								}
							}
						}
					}

					if (boardData.TileList[boardPosY][boardPosX - 1] is NormalBoardTile) {
						var leftTileTile = (NormalBoardTile) boardData.TileList[boardPosY][boardPosX - 1];
						if (leftTileTile.LayerCubeData[1] != null) {
							var leftTileTileCubeConfig = 
								CubeManager.inst.cubeConfigList[leftTileTile.LayerCubeData[1].TypeId];
							if (!leftTileTileCubeConfig.IsMovable) {
								leftTile = leftTileTile;
							} else if (leftTileTile.LayerCubeData[0] != null) {
								var leftTileTileLabelCubeConfig = 
									CubeManager.inst.cubeConfigList[leftTileTile.LayerCubeData[0].TypeId];
								if (!leftTileTileLabelCubeConfig.IsMovable) {
									leftTile = leftTileTile;	
								}
							}
						}

						// A portal in the neighbour column whose portal-in tile has a layer-0
						// cover also marks that neighbour as an obstacle, whatever its own cube
						// is.
						var tmpLeftPortalId = PortalManager.GetPortalIdAtColumn(boardPosX - 1);
						if (tmpLeftPortalId != -1) {
							var portalPos = PortalManager.GetPortalInPosition(tmpLeftPortalId);
							if (portalPos != null) {
								var xPos = Convert.ToInt32(portalPos.Value.x);
								var yPos = Convert.ToInt32(portalPos.Value.y);
								var relatedTile = (NormalBoardTile) boardData.TileList[yPos][xPos];
								if (relatedTile.LayerCubeData[0] != null) {
									leftTile = leftTileTile;
								}
							}
						}
					} else if (boardData.TileList[boardPosY][boardPosX - 1] is EmpthyBlockBoardTile) {
						leftTile = boardData.TileList[boardPosY][boardPosX - 1];
					} else if (boardData.TileList[boardPosY][boardPosX - 1] is EmpthyBoardTile && boardPosY > 0 &&
					           boardData.TileList[boardPosY - 1][boardPosX - 1] is NormalBoardTile &&
					           boardData.TileList[boardPosY - 1][boardPosX - 1].LayerCubeData[0] != null &&
					           boardData.TileList[boardPosY - 1][boardPosX - 1].LayerCubeData[1] != null) {
						leftTile = boardData.TileList[boardPosY - 1][boardPosX - 1];
					}
				}

				GenericBoardTileData rightTile = null;
				if (boardPosX != 8) {
					var neighbourDropPoint = -1;
					if (cubeDropPointDictionary.ContainsKey(boardPosX + 1)) {
						neighbourDropPoint = cubeDropPointDictionary[boardPosX + 1];
						var cubeBasePoint = cubeDropPointDictionary[boardPosX];
						if (cubeBasePoint > neighbourDropPoint || neighbourDropPoint == -1) {
							if (boardPosY > 0) {
								if (boardPosY == cubeBasePoint) {
									boardPosY--;
								}
							}
						}
					}

					if (boardData.TileList[boardPosY][boardPosX + 1] is NormalBoardTile) {
						var rightTileTile = (NormalBoardTile) boardData.TileList[boardPosY][boardPosX + 1];
						if (rightTileTile.LayerCubeData[1] != null) {
							var rightTileCubeConfig = CubeManager.inst.cubeConfigList[rightTileTile.LayerCubeData[1].TypeId];

							if (!rightTileCubeConfig.IsMovable) {
								rightTile = rightTileTile;
							} else if (rightTileTile.LayerCubeData[0] != null) {
								var rightTileCubeSaverConfig = CubeManager.inst.cubeConfigList[rightTileTile.LayerCubeData[0].TypeId];
								
								if (!rightTileCubeSaverConfig.IsMovable) {
									rightTile = rightTileTile;
								}
							}
						}

						var tmpRightPortalId = PortalManager.GetPortalIdAtColumn(boardPosX + 1);
						if (tmpRightPortalId != -1) {
							var portalPos = PortalManager.GetPortalInPosition(tmpRightPortalId);
							if (portalPos != null) {
								var xPos = Convert.ToInt32(portalPos.Value.x);
								var yPos = Convert.ToInt32(portalPos.Value.y);
								var relatedTile = (NormalBoardTile) boardData.TileList[yPos][xPos];
								if (relatedTile.LayerCubeData[0] != null) {
									rightTile = rightTileTile;
								}
							}
						}
					} else if (boardData.TileList[boardPosY][boardPosX + 1] is EmpthyBlockBoardTile) {
						rightTile = boardData.TileList[boardPosY][boardPosX + 1];
					} else if (boardData.TileList[boardPosY][boardPosX + 1] is EmpthyBoardTile && boardPosY > 0 &&
					           boardData.TileList[boardPosY - 1][boardPosX + 1] is NormalBoardTile &&
					           boardData.TileList[boardPosY - 1][boardPosX + 1].LayerCubeData[0] != null &&
					           boardData.TileList[boardPosY - 1][boardPosX + 1].LayerCubeData[1] != null) {
						rightTile = boardData.TileList[boardPosY - 1][boardPosX + 1];
					}
				}

				if (crossTile.LayerCubeData[1] != null) {
					var tmpCubeConfig = CubeManager.inst.cubeConfigList[crossTile.LayerCubeData[1].TypeId];

					// Only a movable cube with a scene object can slide.
					if (crossTile.LayerCubeData[1].SceneObject != null && tmpCubeConfig.IsMovable) {
						if (boardPosY == 0 || upperTile == null) {
							// With open supply above, the cube slides under a single blocked side,
							// because a tile below an obstacle cannot be filled from straight
							// above.
							if (leftTile != null && rightTile == null) /* MOVE TO LEFT */ {
								var tmpCheckX = (int) crossTile.PositionInBoard.x - 1;
								var tmpCheckY = (int) crossTile.PositionInBoard.y + 1;

								if (tmpCheckX >= 0 && boardData.TileList[tmpCheckY][tmpCheckX] is NormalBoardTile) {
									var tmpCheckOut = (NormalBoardTile) boardData.TileList[tmpCheckY][tmpCheckX];
		
									if (tmpCheckOut.LayerCubeData[1] == null) {
										if (_slideAvaliableAtColumn.ContainsKey(tmpCheckOut.PositionHash)
										    && _slideAvaliableAtColumn[tmpCheckOut.PositionHash]) {
											return tmpCheckOut;
										}
									}
								}
							}

							if (rightTile != null && leftTile == null) /* MOVE TO RIGHT */ {
								var tmpCheckX = (int) crossTile.PositionInBoard.x + 1;
								var tmpCheckY = (int) crossTile.PositionInBoard.y + 1;

								if (tmpCheckX <= 8 && boardData.TileList[tmpCheckY][tmpCheckX] is NormalBoardTile) {
									var tmpCheckOut = (NormalBoardTile) boardData.TileList[tmpCheckY][tmpCheckX];

									if (tmpCheckOut.LayerCubeData[1] == null) {
										if (_slideAvaliableAtColumn.ContainsKey(tmpCheckOut.PositionHash)
										    && _slideAvaliableAtColumn[tmpCheckOut.PositionHash]) {
											return tmpCheckOut;
										}
									}
								}
							}

							// When both sides are blocked, isFallToLeftSide alternates the order.
							// If it is true, left is tried, the flag drops to false and the right
							// branch below runs too, leaving it true. If it is false, only right
							// is tried and the flag becomes true.
							if (leftTile != null &&
							    rightTile != null) /* SIDE BY SIDE */ {
								Random.seed = DateTime.Now.Second;
								var side = Random.Range(0, 2);
								var tmpCheckY = (int) crossTile.PositionInBoard.y + 1;

								if (isFallToLeftSide) {
									var tmpCheckX = (int) crossTile.PositionInBoard.x - 1;

									isFallToLeftSide = false;

									if (tmpCheckX >= 0 && boardData.TileList[tmpCheckY][tmpCheckX] is NormalBoardTile) {
										var tmpCheckOut = (NormalBoardTile) boardData.TileList[tmpCheckY][tmpCheckX];
										if (tmpCheckOut.LayerCubeData[1] == null) {
											if (_slideAvaliableAtColumn.ContainsKey(tmpCheckOut.PositionHash)
											    && _slideAvaliableAtColumn[tmpCheckOut.PositionHash]) {
												return tmpCheckOut;
											}
										}
									}
								}

								if (!isFallToLeftSide) {
									var tmpCheckX = (int) crossTile.PositionInBoard.x + 1;

									isFallToLeftSide = true;

									if (tmpCheckX <= 8 && boardData.TileList[tmpCheckY][tmpCheckX] is NormalBoardTile) {
										var tmpCheckOut = (NormalBoardTile) boardData.TileList[tmpCheckY][tmpCheckX];
										if (tmpCheckOut.LayerCubeData[1] == null) {
											if (_slideAvaliableAtColumn.ContainsKey(tmpCheckOut.PositionHash)
											    && _slideAvaliableAtColumn[tmpCheckOut.PositionHash]) {
												return tmpCheckOut;
											}
										}
									}
								}
							}
						} else if (upperTile != null) {
							var tmpCheckX = (int) crossTile.PositionInBoard.x - 1;
							var tmpCheckY = (int) crossTile.PositionInBoard.y + 1;

							if (tmpCheckX >= 0 && boardData.TileList[tmpCheckY][tmpCheckX] is NormalBoardTile) {
								var tmpCheckOut = (NormalBoardTile) boardData.TileList[tmpCheckY][tmpCheckX];
		
								if (tmpCheckOut.LayerCubeData[1] == null) {
									if (CheckUsUpperTileIsBlockCube(tmpCheckX, tmpCheckY)) {
										if (_slideAvaliableAtColumn.ContainsKey(tmpCheckOut.PositionHash)
										    && _slideAvaliableAtColumn[tmpCheckOut.PositionHash]) {
											return tmpCheckOut;
										}
									}
								}
							}

							tmpCheckX = (int) crossTile.PositionInBoard.x + 1;
							tmpCheckY = (int) crossTile.PositionInBoard.y + 1;

							if (tmpCheckX <= 8 && boardData.TileList[tmpCheckY][tmpCheckX] is NormalBoardTile) {
								var tmpCheckOut = (NormalBoardTile) boardData.TileList[tmpCheckY][tmpCheckX];

								if (tmpCheckOut.LayerCubeData[1] == null) {
									if (CheckUsUpperTileIsBlockCube(tmpCheckX, tmpCheckY)) {
										if (_slideAvaliableAtColumn.ContainsKey(tmpCheckOut.PositionHash)
										    && _slideAvaliableAtColumn[tmpCheckOut.PositionHash]) {
											return tmpCheckOut;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Returns true when the tile at (x, y) cannot be refilled from straight above. That is the
	/// case when the column's drop row is negative, or when some tile between it and the drop row
	/// holds an immovable cube, holds a cube with an immovable layer-0 cover, or is an
	/// EmpthyBlockBoardTile. Unlike FindCrossTile's scan, movable cubes do not end this search. It
	/// returns false for non-normal tiles and for rows at or above the drop row; with drop row 0,
	/// checking row 5 scans rows 4 down to 0.
	/// </summary>
	private bool CheckUsUpperTileIsBlockCube(int boardPosX, int boardPosY) {
		if (cubeDropPointDictionary != null &&
		    cubeButtomPointDictionary != null &&
		    (boardData.TileList[boardPosY][boardPosX] is NormalBoardTile) &&
		    boardPosY > cubeDropPointDictionary[boardPosX]) {
			var dropPoint = cubeDropPointDictionary[boardPosX];

			if (dropPoint >= 0) {
				for (var y = boardPosY - 1; y >= dropPoint; y--) {
					if (boardData.TileList[y][boardPosX] is NormalBoardTile) {
						var tmpTarget = (NormalBoardTile) boardData.TileList[y][boardPosX];
						if (tmpTarget.LayerCubeData[1] != null) {
							var tmpCubeConfig = CubeManager.inst.cubeConfigList[tmpTarget.LayerCubeData[1].TypeId];
							if (!tmpCubeConfig.IsMovable) {
								return true;
							}
							if (tmpTarget.LayerCubeData[0] != null) {
								var tmpCubeSaver = CubeManager.inst.cubeConfigList[tmpTarget.LayerCubeData[0].TypeId];
								if (!tmpCubeSaver.IsMovable) {
									return true;
								}
							}
						}

					} else if (boardData.TileList[y][boardPosX] is EmpthyBlockBoardTile) {
						return true;
					}

				}
			} else {
				return true;
			}
		}

		return false;
	}

	// ############################ MAIN BLOCK ###############

	private void GenerateAllCubeTranformInScene() {
		Random.seed = DateTime.Now.Second;

		// Places the cube, bomb and consequence roots with the same shareScale and offsets as the
		// board root, so GenerateBoardTranformInScene must have run first. Cubes and bombs sit 30
		// units below the board offset. The cube and consequence roots then get their world depths
		// from cubeZPos and consequenceZPos, while the bomb root keeps local depth 20.
		var cubeTransform = GameObject.Find("3_Cubes").transform;
		var bombTransform = GameObject.Find("4_Bombs").transform;
		var consequenceTransform = GameObject.Find("6_Consequence").transform;

		isInitCube = true;
		bombTransform.localScale = new Vector3(shareScale, shareScale, 1);
		bombTransform.localPosition = new Vector3(offsetX, offsetY - 30, 20);

		cubeTransform.localScale = new Vector3(shareScale, shareScale, 1);
		cubeTransform.localPosition = new Vector3(offsetX, offsetY - 30, 20);
		cubeTransform.position = new Vector3(cubeTransform.position.x,
			cubeTransform.position.y, cubeZPos);

		consequenceTransform.localScale = new Vector3(shareScale, shareScale, 1);
		consequenceTransform.localPosition = new Vector3(offsetX, offsetY, -10);
		consequenceTransform.position = new Vector3(consequenceTransform.position.x,
			consequenceTransform.position.y, consequenceZPos);
	}

	#endregion
}
}
