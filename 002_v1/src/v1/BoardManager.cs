/*
 * Works out which tiles each bomb on the board will blast, follows chains of bombs caught in those
 * blasts, and places marker objects over the tiles that will be hit. ExplodeAllExistingBombs picks
 * one bomb and clears TempBombSequencePool. CheckBombCubeSequence then fills the pool with one
 * sequence per bomb, keyed by tile position hash, and calls itself for each further bomb its blast
 * reaches. AllBlastListForCheck is the shared visited set for this walk, and TileNoneScoreList
 * collects normal gems hit by surround blasts. ProcessConsequence reads the pool and spawns one
 * marker per target into ConsequenceList, or clears every marker when the pool is null. The grid
 * is indexed TileList[y][x], and most scans assume rows and columns 0 to 8.
 */
#region

using System.Collections.Generic;
using System.Linq;

#endregion

namespace v1
{
	using UnityEngine;

	public partial class BoardManager : MonoBehaviour
	{
		/// <summary>
		/// Process the consequence tranform when destroy cube
		/// </summary>
		private void ProcessConsequence()
		{
			// The pool is looked up by name once and then cached on the field for later calls.
			if (this.consequencePool == null)
			{
				this.consequencePool = PoolManager.Pools["ConsequencePool"];
			}
			// A null pool means no blast is pending, so every marker is despawned and the
			// dictionary emptied to match.
			if (this.TempBombSequencePool == null)
			{
				this.consequencePool.DespawnAll();
				this.ConsequenceList.Clear();
				return;
			}
			// A two-tile path that is not a bomb combination returns here and leaves any existing
			// markers in place.
			if (this.PathList.Count == 2 && !this.IsCombineBomb())
			{
				return;
			}
			// With fewer than two path tiles, markers appear only while the cube-removing booster
			// is active. Otherwise nothing is spawned.
			if (this.PathList.Count >= 2 || this.isRemoveingCubeBooster)
			{
				foreach (var poolEntry in TempBombSequencePool)
				{
					foreach (GenericBoardTileData blastTile in poolEntry.Value.TileList)
					{
						// The `is` test also rejects the null padding that the H and V branches
						// insert into TileList.
						if (!(blastTile is NormalBoardTile))
						{
							continue;
						}
						if (ConsequenceList.ContainsKey(blastTile.PositionHash))
						{
							continue;
						}
						// Only tiles inside the 9 by 9 grid, with both coordinates from 0 to 8
						// inclusive, get a marker.
						if (blastTile.PositionInBoard.x >= 0f)
						{
							if (blastTile.PositionInBoard.x <= 8f)
							{
								if (blastTile.PositionInBoard.y >= 0f)
								{
									if (blastTile.PositionInBoard.y <= 8f)
									{
										// Every boss tile in the blast shares a single marker
										// placed at the boss position. It is keyed by
										// int.MaxValue, so a second boss tile adds nothing.
										if (blastTile.LayerCubeData[1] != null &&
											blastTile.LayerCubeData[1].Type == CubeType.BossTile)
										{
											if (!ConsequenceList.ContainsKey(int.MaxValue))
											{
												var consequence =
													this.consequencePool.Spawn(ConsequenceBossPrefab,
														BossManager.GetBossPosition(), Quaternion.identity);
												consequence.localScale = Vector3.one;
												ConsequenceList.Add(int.MaxValue, consequence);
											}
										}
										else
										{
											var consequence = consequencePool.Spawn(this.ConsequencePrefab,
												blastTile.PositionInScene,
												Quaternion.identity);
											// The spawned marker is then moved to the tile's x and
											// y with a fixed depth of 20 through localPosition.
											var position = new Vector3(blastTile.PositionInScene.x,
												blastTile.PositionInScene.y, 20f);
											consequence.localScale = Vector3.one;
											consequence.localPosition = position;
											ConsequenceList.Add(blastTile.PositionHash, consequence);
										}
									}
								}
							}
						}
					}
				}
			}
		}

		public bool ExplodeAllExistingBombs()
		{
			// Nothing is triggered while a move is being processed. The false result tells the
			// caller that work is still pending.
			if (this.isProcessMoveConsation)
			{
				return false;
			}

			// A new bomb is started only when no bombs are queued and no sequence delay is
			// running. Otherwise the method falls through and returns true.
			if (this.ProcessBombList.Count == 0 && !this.isDelayForBombSequence)
			{
				for (var x = 0; x < this.boardData.TileList[0].Count; x++)
				{
					// The scan runs column by column, top row first, so the leftmost column's
					// highest bomb is taken. At most one bomb is handled per call.
					for (var y = 0; y < 9; y++)
					{
						// The bomb test relies on enum order: any layer-1 cube type from HBomb to
						// ColorBomb inclusive counts.
						if (this.boardData.TileList[y][x] is NormalBoardTile
							&& this.boardData.TileList[y][x].LayerCubeData[1] != null
							&& this.boardData.TileList[y][x].LayerCubeData[1].Type >=
							CubeType.HBomb
							&& this.boardData.TileList[y][x].LayerCubeData[1].Type <=
							CubeType.ColorBomb)
						{
							// The pool is cleared so it holds only this bomb and the chain it sets
							// off.
							this.TempBombSequencePool = null;
							var destroyCubeType = -1;
							// A color bomb needs a target colour, which is taken from the
							// neighbouring tiles. Every other bomb passes -1.
							if (this.boardData.TileList[y][x].LayerCubeData[1].Type.ToString()
								.ToLowerInvariant().Contains("colorbomb"))
							{
								destroyCubeType = this.GetSurroundCubeType(
									this.boardData.TileList[y][x].PositionInBoard);
							}

							// The sequence is built first, and only then is the bomb removed from
							// the list.
							this.CheckBombCubeSequence((NormalBoardTile) this.boardData.TileList[y][x], destroyCubeType);
							this.DestroyBombInList(this.boardData.TileList[y][x].PositionInBoard);
							// False here means a bomb was just set off, so the caller should wait
							// before calling again.
							return false;
						}
					}
				}
			}

			// True is also returned while bombs are queued or delayed, not only when the board has
			// no bombs.
			return true;
		}

		public bool CheckForExistingBombs()
		{
			// This uses the same gating and scan as ExplodeAllExistingBombs, but it only reports a
			// bomb and never starts one.
			if (this.ProcessBombList.Count == 0 && !this.isDelayForBombSequence)
			{
				for (var x = 0; x < this.boardData.TileList[0].Count; x++)
				{
					for (var y = 0; y < 9; y++)
					{
						if (this.boardData.TileList[y][x] is NormalBoardTile
							&& this.boardData.TileList[y][x].LayerCubeData[1] != null
							&& this.boardData.TileList[y][x].LayerCubeData[1].Type >=
							CubeType.HBomb
							&& this.boardData.TileList[y][x].LayerCubeData[1].Type <=
							CubeType.ColorBomb)
						{
							// Any booster selection is cleared as a side effect as soon as a bomb
							// is found.
							GUIManager.inst.UnSelectAllBooster();
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Get the surround cube type.
		/// This use to check what cube type is around the color bomb cube to flip.
		/// Only Normal Tile is process.
		/// </summary>
		/// <returns>The surround cube type.</returns>
		/// <param name="position">Position.</param>
		private int GetSurroundCubeType(Vector2 position)
		{
			// Neighbours are checked in the order up, right, left, down. The first normal tile
			// whose layer-1 type is at most TimeRoller decides the result, after mapping through
			// ChangeBombTypeToNormal.
			var x = (int) position.x;
			var y = (int) position.y;
			Vector2 positionUp, positionRight, positionLeft, positionDown;

			// Each direction is bounds-checked against a 0 to 8 grid before indexing. Edge tiles
			// simply skip the missing side.
			if (y > 0)
			{
				positionUp = new Vector2(x, y - 1);
				if (this.boardData.TileList[(int)positionUp.y][(int)positionUp.x] != null)
				{
					if (this.boardData.TileList[(int) positionUp.y][(int) positionUp.x] is NormalBoardTile)
					{
						var tileUp =
							(NormalBoardTile) this.boardData.TileList[(int) positionUp.y][(int) positionUp.x];
						if (tileUp.LayerCubeData[1] != null)
						{
							// This relies on enum order: only types up to TimeRoller are used.
							// Neighbours with higher types are passed over in favour of the next
							// direction.
							if (tileUp.LayerCubeData[1].Type <= CubeType.TimeRoller)
							{
								return (int) CubeManager.ChangeBombTypeToNormal(tileUp.LayerCubeData[1].Type);
							}
						}
					}
				}
			}
			// For example, a tile at x = 8 skips the right neighbour and goes on to the left one.
			if (x < 8)
			{
				positionRight = new Vector2(x + 1, y);
				if (this.boardData.TileList[(int) positionRight.y][(int) positionRight.x] != null)
				{
					if (this.boardData.TileList[(int) positionRight.y][(int) positionRight.x] is NormalBoardTile)
					{
						var tileRight =
							(NormalBoardTile) this.boardData.TileList[(int) positionRight.y][(int) positionRight.x];
						if (tileRight.LayerCubeData[1] != null)
						{
							if (tileRight.LayerCubeData[1].Type <= CubeType.TimeRoller)
							{
								return (int) CubeManager.ChangeBombTypeToNormal(tileRight.LayerCubeData[1].Type);
							}
						}
					}
				}
			}
			if (x > 0)
			{
				positionLeft = new Vector2(x - 1, y);
				if (this.boardData.TileList[(int) positionLeft.y][(int) positionLeft.x] != null)
				{
					if (this.boardData.TileList[(int) positionLeft.y][(int) positionLeft.x] is NormalBoardTile)
					{
						var tileLeft =
							(NormalBoardTile) this.boardData.TileList[(int) positionLeft.y][(int) positionLeft.x];
						if (tileLeft.LayerCubeData[1] != null)
						{
							if (tileLeft.LayerCubeData[1].Type <= CubeType.TimeRoller)
							{
								return (int) CubeManager.ChangeBombTypeToNormal(tileLeft.LayerCubeData[1].Type);
							}
						}
					}
				}
			}
			if (y < 8)
			{
				positionDown = new Vector2(x, y + 1);
				if (this.boardData.TileList[(int) positionDown.y][(int) positionDown.x] != null)
				{
					if (this.boardData.TileList[(int) positionDown.y][(int) positionDown.x] is NormalBoardTile)
					{
						var tileDown =
							(NormalBoardTile) this.boardData.TileList[(int) positionDown.y][(int) positionDown.x];
						if (tileDown.LayerCubeData[1] != null)
						{
							if (tileDown.LayerCubeData[1].Type <= CubeType.TimeRoller)
							{
								return (int) CubeManager.ChangeBombTypeToNormal(tileDown.LayerCubeData[1].Type);
							}
						}
					}
				}
			}

			// When no neighbour qualifies, Unity's shared Random is reseeded with the current UTC
			// second (0 to 59). The integer Range excludes 7, so the result is 0 to 6.
			Random.seed = System.DateTime.UtcNow.Second;
			return Random.Range(0, 7);
		}

		/// <summary>
		/// If player swap all bomb fall in path
		/// We will detect what bomb firstly to combine
		/// This function will scan for cube type (Normal) in path
		/// </summary>
		/// <returns>The cube type in path list.</returns>
		private int CheckCubeTypeInPathList()
		{
			// Path tiles are walked in order, and the first one whose layer-1 cube is a normal
			// gem, directly or after bomb-to-normal mapping, gives the type. The result is -1 if
			// the path has none.
			var cubeType = -1;
			for (var i = 0; i < this.PathList.Count; i++)
			{
				if (this.PathList[i].LayerCubeData[1] != null)
				{
					GenericCube cube = this.PathList[i].LayerCubeData[1];
					if (cube.Type >= 0 && cube.Type <= CubeType.CUBETYPE_NORMAL_GEM_6)
					{
						return (int) cube.Type;
					}
					// A bomb cube counts only when its normal equivalent falls in the normal gem
					// range.
					var newType =
						CubeManager.ChangeBombTypeToNormal(cube.Type);
					if (newType >= 0 && newType <= CubeType.CUBETYPE_NORMAL_GEM_6)
					{
						return (int) newType;
					}
				}
			}
			return cubeType;
		}

		private List<int> testRecursive(List<int> values)
		{
			// Each call appends Count + 1 and recurses until five items exist. Starting from null
			// this yields 1, 2, 3, 4, 5, and starting from [7] it yields 7, 2, 3, 4, 5.
			if (values == null)
				values = new List<int>();

			// A list that already has five or more items still gets one more item before it is
			// returned.
			values.Add(values.Count + 1);

			if (values.Count < 5)
				return testRecursive(values);

			return values;
		}

		/// <summary>
		/// Check is bomb inside.
		/// </summary>
		/// <returns><c>true</c>, if bomb inside was checked, <c>false</c> otherwise.</returns>
		/// <param name="tile">Tile.</param>
		private bool CheckIsBombInside(NormalBoardTile tile)
		{
			if (tile.LayerCubeData[1] != null)
			{
				var cube = tile.LayerCubeData[1];
				// The match is a case-insensitive substring test on the enum name, so any type
				// whose name contains one of these four words counts as a bomb.
				if (cube.Type.ToString().ToLowerInvariant().Contains("surroundbomb") ||
				    cube.Type.ToString().ToLowerInvariant().Contains("hbomb") ||
				    cube.Type.ToString().ToLowerInvariant().Contains("vbomb") ||
				    cube.Type.ToString().ToLowerInvariant().Contains("colorbomb"))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Check cube sequence that will destroy in bomb radianc
		/// </summary>
		/// <param name="tile">Tile.</param>
		private void CheckBombCubeSequence(NormalBoardTile tile, int currentCubeType)
		{
			var originalCube = tile.LayerCubeData[1];
			CubeConfig cubeConfig;
			GenericBoardTileData tileData;
			IBombSequence bombSequence = null;
			var originalType = originalCube.Type.ToString();
			// When this tile's own type lies outside HBomb to TimeRoller, a bomb type passed in
			// from HBomb to GrandC decides the blast shape instead. Color bombs are excluded from
			// this. Chained calls pass the parent's type, so the parent's shape can carry into its
			// chain.
			if (originalCube.Type < CubeType.HBomb || originalCube.Type > CubeType.TimeRoller)
			{
				if (currentCubeType >= (int) CubeType.HBomb
					&& currentCubeType <= (int) CubeType.GrandC
					&& !originalType.ToLowerInvariant().Contains("colorbomb"))
				{
					originalType = ((CubeType) currentCubeType).ToString();
				}
			}

			// The branches are tried in order and the first match wins. These three tests are
			// case-sensitive, unlike the color-bomb test. Sequence.Type always keeps the tile's
			// real type, even when the shape came from currentCubeType.
			if (originalType.Contains("SurroundBomb"))
			{
				bombSequence = new BombSequenceData();
				bombSequence.BombStep = 9;
				bombSequence.OriginateTile = tile;
				bombSequence.Type = originalCube.Type;
				bombSequence.IsDelayForOriginalTile = true;
				// The origin is marked as visited first, so the centre of the 3 by 3 area is
				// skipped and chained calls cannot come back to it.
				this.AllBlastListForCheck.Add(tile);

				// This covers offsets of -1 to 1 on each axis, clipped to the 0 to 8 grid, giving
				// up to eight neighbours.
				for (var i = -1; i <= 1; i++)
				{
					for (var j = -1; j <= 1; j++)
					{
						if ((tile.PositionInBoard.y + j >= 0) && (tile.PositionInBoard.y + j < 9))
						{
							if ((tile.PositionInBoard.x + i >= 0) && (tile.PositionInBoard.x + i < 9))
							{
								tileData = this.boardData.TileList[(int)tile.PositionInBoard.y + j][(int)tile.PositionInBoard.x + i];

								if (tileData is NormalBoardTile)
								{
									// A tile is skipped if it was already hit by another sequence,
									// or if it has nothing in layer 1 or layer 2.
									if (AllBlastListForCheck.Contains(tileData) || (tileData.LayerCubeData[1] == null && tileData.LayerCubeData[2] == null))
										continue;

									if (tileData is NormalBoardTile)
									{
										// With layer 1 empty, the layer-2 cube's config alone
										// decides whether the blast reaches the tile.
										if (tileData.LayerCubeData[1] == null)
										{
											if (tileData.LayerCubeData[2] != null)
											{
												cubeConfig = CubeManager.inst.cubeConfigList[tileData.LayerCubeData[2].TypeId];
												if (cubeConfig.IsDesBlast && !this.AllBlastListForCheck.Contains(tileData))
												{
													bombSequence.TileList.Add(tileData);
													bombSequence.TileRaduisList.Add(GetRadianceBlast(tileData as NormalBoardTile));
												}
											}
										}
										else
										{
											cubeConfig = CubeManager.inst.cubeConfigList[tileData.LayerCubeData[1].TypeId];
											if (cubeConfig.IsDesBlast && !this.AllBlastListForCheck.Contains(tileData) &&
											    !BossManager.CheckIsContainBossTile(bombSequence.TileList, tileData))
											{
												// Normal gems caught by a surround blast are also
												// recorded in TileNoneScoreList.
												if (tileData.LayerCubeData[1].Type <= CubeType.CUBETYPE_NORMAL_GEM_6)
												{
													this.TileNoneScoreList.Add(tileData);
												}

												bombSequence.TileList.Add(tileData);
												bombSequence.TileRaduisList.Add(GetRadianceBlast(tileData as NormalBoardTile));
											}
										}
									}
								}
							}
						}
					}
				}

				if (bombSequence != null)
				{
					// The first sequence stored for a position is kept. A later call for the same
					// tile does not replace it.
					if (this.TempBombSequencePool == null)
					{
						this.TempBombSequencePool = new Dictionary<int, IBombSequence>();
					}
					if (!this.TempBombSequencePool.ContainsKey(tile.PositionHash))
					{
						this.TempBombSequencePool.Add(tile.PositionHash, bombSequence);
					}
				}

				// Sequences are stored before recursion, and each bomb found in the blast, except
				// tiles on the player's path, builds its own sequence with this bomb's type passed
				// in.
				for (var i = 0; i < bombSequence.TileList.Count; i++)
				{
					var checkTile = bombSequence.TileList[i];

					if (checkTile is NormalBoardTile && !this.PathList.Contains(checkTile) &&
						CheckIsBombInside(checkTile as NormalBoardTile))
					{
						this.CheckBombCubeSequence(checkTile as NormalBoardTile, (int)originalCube.Type);
					}
				}
			}
			else if (originalType.Contains("HBomb"))
			{
				bombSequence = new BombSequenceData();
				bombSequence.BombStep = 2;
				bombSequence.OriginateTile = tile;
				bombSequence.Type = originalCube.Type;
				var rightSide = new List<GenericBoardTileData>();
				var leftSide = new List<GenericBoardTileData>();
				this.AllBlastListForCheck.Add(tile);

				// The scan starts at the bomb's own column, which is skipped as visited, and runs
				// right to column 8. Non-normal tiles are stepped over without ending the scan.
				for (var i = (int) tile.PositionInBoard.x; i < 9; i++)
				{
					tileData = this.boardData.TileList[(int) tile.PositionInBoard.y][i];

					if (tileData is NormalBoardTile)
					{
						if (AllBlastListForCheck.Contains(tileData))
							continue;
						if (tileData.LayerCubeData[1] == null)
						{
							if (tileData.LayerCubeData[2] != null)
							{
								cubeConfig = CubeManager.inst.cubeConfigList[tileData.LayerCubeData[2].TypeId];
								if (cubeConfig.IsDesBlast && !this.AllBlastListForCheck.Contains(tileData))
								{
									rightSide.Add(tileData);
								}
							}
						}
						else
						{
							cubeConfig = CubeManager.inst.cubeConfigList[tileData.LayerCubeData[1].TypeId];
							if (cubeConfig.IsDesBlast && !this.AllBlastListForCheck.Contains(tileData) &&
							    !BossManager.CheckIsContainBossTile(rightSide, tileData))
							{
								rightSide.Add(tileData);
							}

							// A layer-1 cube flagged IsBlockBlast stops the scan in this
							// direction. It is still added itself if it is destroyable. Tiles with
							// only a layer-2 cube never stop the scan.
							if (cubeConfig.IsBlockBlast)
							{
								break;
							}
						}
					}
				}

				// The left scan mirrors the right scan down to column 0. The two lists are kept
				// apart so they can be interleaved outward from the bomb.
				for (var i = (int) tile.PositionInBoard.x; i >= 0; i--)
				{
					tileData = this.boardData.TileList[(int) tile.PositionInBoard.y][i];

					if (tileData is NormalBoardTile)
					{
						if (AllBlastListForCheck.Contains(tileData))
							continue;
						if (tileData.LayerCubeData[1] == null)
						{
							if (tileData.LayerCubeData[2] != null)
							{
								cubeConfig = CubeManager.inst.cubeConfigList[tileData.LayerCubeData[2].TypeId];
								if (cubeConfig.IsDesBlast && !this.AllBlastListForCheck.Contains(tileData))
								{
									leftSide.Add(tileData);
								}
							}
						}
						else
						{
							cubeConfig = CubeManager.inst.cubeConfigList[tileData.LayerCubeData[1].TypeId];
							if (cubeConfig.IsDesBlast && !this.AllBlastListForCheck.Contains(tileData) &&
							    !BossManager.CheckIsContainBossTile(leftSide, tileData))
							{
								leftSide.Add(tileData);
							}

							if (cubeConfig.IsBlockBlast)
							{
								break;
							}
						}
					}
				}

				var maxSideCount = 0;
				if (leftSide.Count > rightSide.Count)
				{
					maxSideCount = leftSide.Count;
				}
				else
				{
					maxSideCount = rightSide.Count;
				}

				// Left and right entries are interleaved one step at a time, and the shorter side
				// is padded with null so that each pair of slots stays in step. For example, three
				// tiles on the left and one on the right give L0, R0, L1, null, L2, null.
				// TileRaduisList gets the same nulls, so both lists always keep the same length
				// and matching indices.
				for (var i = 0; i < maxSideCount; i++)
				{
					if (i < leftSide.Count)
					{
						bombSequence.TileList.Add(leftSide[i]);
						bombSequence.TileRaduisList.Add(GetRadianceBlast(leftSide[i] as NormalBoardTile));
					}
					else
					{
						bombSequence.TileList.Add(null);
						bombSequence.TileRaduisList.Add(null);
					}

					if (i < rightSide.Count)
					{
						bombSequence.TileList.Add(rightSide[i]);
						bombSequence.TileRaduisList.Add(GetRadianceBlast(rightSide[i] as NormalBoardTile));
					}
					else
					{
						bombSequence.TileList.Add(null);
						bombSequence.TileRaduisList.Add(null);
					}
				}

				if (bombSequence != null)
				{
					if (this.TempBombSequencePool == null)
					{
						this.TempBombSequencePool = new Dictionary<int, IBombSequence>();
					}
					if (!this.TempBombSequencePool.ContainsKey(tile.PositionHash))
					{
						this.TempBombSequencePool.Add(tile.PositionHash, bombSequence);
					}
				}

				for (var i = 0; i < bombSequence.TileList.Count; i++)
				{
					var checkTile = bombSequence.TileList[i];

					if (checkTile is NormalBoardTile && !this.PathList.Contains(checkTile) &&
						CheckIsBombInside(checkTile as NormalBoardTile))
					{
						this.CheckBombCubeSequence(checkTile as NormalBoardTile, (int)originalCube.Type);
					}
				}
			}
			else if (originalType.Contains("VBomb"))
			{
				bombSequence = new BombSequenceData();
				bombSequence.BombStep = 2;
				bombSequence.OriginateTile = tile;
				bombSequence.Type = originalCube.Type;
				var upSide = new List<GenericBoardTileData>();
				var downSide = new List<GenericBoardTileData>();
				this.AllBlastListForCheck.Add(tile);

				// In this branch "down" is increasing y and "up" is decreasing y. Scanning,
				// blocking and skipping follow the HBomb rules.
				for (var i = (int) tile.PositionInBoard.y; i < 9; i++)
				{
					tileData = this.boardData.TileList[i][(int) tile.PositionInBoard.x];
					if (tileData is NormalBoardTile)
					{
						if (AllBlastListForCheck.Contains(tileData))
							continue;
						if (tileData.LayerCubeData[1] == null)
						{
							if (tileData.LayerCubeData[2] != null)
							{
								cubeConfig = CubeManager.inst.cubeConfigList[tileData.LayerCubeData[2].TypeId];
								if (cubeConfig.IsDesBlast && !this.AllBlastListForCheck.Contains(tileData))
								{
									downSide.Add(tileData);
								}
							}
						}
						else
						{
							cubeConfig = CubeManager.inst.cubeConfigList[tileData.LayerCubeData[1].TypeId];
							if (cubeConfig.IsDesBlast && !this.AllBlastListForCheck.Contains(tileData) &&
							    !BossManager.CheckIsContainBossTile(downSide, tileData))
							{
								downSide.Add(tileData);
							}

							if (cubeConfig.IsBlockBlast)
							{
								break;
							}
						}
					}
				}

				// The upward scan mirrors the downward scan to row 0.
				for (var i = (int) tile.PositionInBoard.y; i >= 0; i--)
				{
					tileData = this.boardData.TileList[i][(int) tile.PositionInBoard.x];
					if (tileData is NormalBoardTile)
					{
						if (AllBlastListForCheck.Contains(tileData))
							continue;
						if (tileData.LayerCubeData[1] == null)
						{
							if (tileData.LayerCubeData[2] != null)
							{
								cubeConfig = CubeManager.inst.cubeConfigList[tileData.LayerCubeData[2].TypeId];
								if (cubeConfig.IsDesBlast && !this.AllBlastListForCheck.Contains(tileData))
								{
									upSide.Add(tileData);
								}
							}
						}
						else
						{
							cubeConfig = CubeManager.inst.cubeConfigList[tileData.LayerCubeData[1].TypeId];
							if (cubeConfig.IsDesBlast && !this.AllBlastListForCheck.Contains(tileData) &&
							    !BossManager.CheckIsContainBossTile(upSide, tileData))
							{
								upSide.Add(tileData);
							}

							if (cubeConfig.IsBlockBlast)
							{
								break;
							}
						}
					}
				}

				var verticalMaxSideCount = 0;
				if (upSide.Count > downSide.Count)
				{
					verticalMaxSideCount = upSide.Count;
				}
				else
				{
					verticalMaxSideCount = downSide.Count;
				}

				// The same null-padded interleave is used, with up before down. For example, one
				// tile up and two down give U0, D0, null, D1.
				for (var i = 0; i < verticalMaxSideCount; i++)
				{
					if (i < upSide.Count)
					{
						bombSequence.TileList.Add(upSide[i]);
						bombSequence.TileRaduisList.Add(GetRadianceBlast(upSide[i] as NormalBoardTile));
					}
					else
					{
						bombSequence.TileList.Add(null);
						bombSequence.TileRaduisList.Add(null);
					}
					if (i < downSide.Count)
					{
						bombSequence.TileList.Add(downSide[i]);
						bombSequence.TileRaduisList.Add(GetRadianceBlast(downSide[i] as NormalBoardTile));
					}
					else
					{
						bombSequence.TileList.Add(null);
						bombSequence.TileRaduisList.Add(null);
					}
				}

				if (bombSequence != null)
				{
					if (this.TempBombSequencePool == null)
					{
						this.TempBombSequencePool = new Dictionary<int, IBombSequence>();
					}
					if (!this.TempBombSequencePool.ContainsKey(tile.PositionHash))
					{
						this.TempBombSequencePool.Add(tile.PositionHash, bombSequence);
					}
				}

				for (var i = 0; i < bombSequence.TileList.Count; i++)
				{
					var checkTile = bombSequence.TileList[i];

					if (checkTile is NormalBoardTile && !this.PathList.Contains(checkTile) &&
						CheckIsBombInside(checkTile as NormalBoardTile))
					{
						this.CheckBombCubeSequence(checkTile as NormalBoardTile, (int)originalCube.Type);
					}
				}
			}
			else if (originalType.ToLowerInvariant().Contains("colorbomb"))
			{
				// The colour is taken from the passed type, then from the path, then from the
				// neighbours. Since the neighbour fallback returns a random colour when nothing
				// fits, a -1 normally does not survive to the scan.
				var chooseType = -1;
				if (currentCubeType == -1)
				{
					chooseType = this.CheckCubeTypeInPathList();
				}
				else
				{
					chooseType = currentCubeType;
				}

				if (chooseType == -1)
				{
					chooseType = this.GetSurroundCubeType(tile.PositionInBoard);
				}

				// A bomb colour is mapped to its normal gem, so matching is done on normal types.
				if (chooseType >= (int) CubeType.NormalSurroundBomb && chooseType <= (int) CubeType.TimeRoller)
				{
					chooseType = (int)CubeManager.ChangeBombTypeToNormal((CubeType)chooseType);
				}

				// Unlike the other shapes, each matched tile is marked visited right away. That
				// keeps later sequences in the chain from targeting it again.
				bombSequence = new BombNoneSequenceData();
				bombSequence.BombStep = 8;
				bombSequence.OriginateTile = tile;
				bombSequence.Type = originalCube.Type;
				bombSequence.IsDelayForOriginalTile = true;

				if (chooseType != -1)
				{
					for (var i = 0; i < boardData.TileList.Count; i++)
					{
						for (var j = 0; j < boardData.TileList[i].Count; j++)
						{
							if (boardData.TileList[i][j] is NormalBoardTile)
							{
								var normalBoardTile = boardData.TileList[i][j] as NormalBoardTile;

								if (normalBoardTile.LayerCubeData[1] != null)
								{
									var curTargetType = (int) normalBoardTile.LayerCubeData[1].Type;
									// Board bombs are normalised the same way, so a bomb of the
									// chosen colour is also collected and can be chained.
									if ((curTargetType >= (int) CubeType.NormalSurroundBomb) && (curTargetType <= (int) CubeType.TimeRoller))
									{
										curTargetType = (int)CubeManager.ChangeBombTypeToNormal((CubeType)curTargetType);
									}
									if (curTargetType == chooseType && !AllBlastListForCheck.Contains(normalBoardTile))
									{
										// This test looks only at the last key in the pool, not at
										// the current tile. While that key maps in
										// ChangingCubeTypeList to a bomb of the chosen colour,
										// every match is skipped.
										if (TempBombSequencePool != null && TempBombSequencePool.Keys.Count > 0)
										{
											var bombSequenceLastKey = TempBombSequencePool.Keys.Last();
											if (ChangingCubeTypeList != null && ChangingCubeTypeList.ContainsKey(bombSequenceLastKey))
											{
												var bombCube = CubeManager.ChangeBombTypeToNormal(ChangingCubeTypeList[bombSequenceLastKey]);
												if (bombCube == (CubeType)chooseType)
													continue;
											}
										}
										// Tiles are added in row-major board order, and the radius
										// list keeps the same index.
										this.AllBlastListForCheck.Add(normalBoardTile);
										bombSequence.TileList.Add(normalBoardTile);
										bombSequence.TileRaduisList.Add(GetRadianceBlast(normalBoardTile));
									}
								}
							}
						}
					}

					if (bombSequence != null)
					{
						if (this.TempBombSequencePool == null)
						{
							this.TempBombSequencePool = new Dictionary<int, IBombSequence>();
						}
						if (!this.TempBombSequencePool.ContainsKey(tile.PositionHash))
						{
							this.TempBombSequencePool.Add(tile.PositionHash, bombSequence);
						}
					}

					for (var i = 0; i < bombSequence.TileList.Count; i++)
					{
						var checkTile = bombSequence.TileList[i];

						if (checkTile is NormalBoardTile && !this.PathList.Contains(checkTile) &&
						    CheckIsBombInside(checkTile as NormalBoardTile))
						{
							// The first color-bomb sequence that reaches another bomb is kept in
							// TempStartTileBlast if that field is still empty.
							if (this.TempStartTileBlast == null && bombSequence != null)
							{
								this.TempStartTileBlast = bombSequence;
							}
							if (!this.PathList.Contains(checkTile))
							{
								this.CheckBombCubeSequence(checkTile as NormalBoardTile, (int) originalCube.Type);
							}
						}
					}
				}
			}
		}
	}
}
