using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

namespace v1
{
	/// <summary>
	/// The main part of the board: its state and fields, loading a board file into tiles and
	/// cubes, the per-frame driver (UpdateData: destroyed cubes, delays, gravity and refill,
	/// bombs, end of turn, hints, no-move shuffle, the clock), drawing a path with the pointer,
	/// objectives and score, constraints and boosters.
	/// </summary>
	public partial class BoardManager : MonoBehaviour
	{
		public enum BoardState
		{
			/// <summary>Settled, waiting for the player.</summary>
			ReadyState,
			/// <summary>A move is being played out.</summary>
			PlayState,
			/// <summary>The level is over; bombs left and moves left are cashed in.</summary>
			FinalizeState
		}

		/// <summary>Seconds between a cleared path and the fall (and a new bomb).</summary>
		public const float MAXRESET_COUNT = 0.3f;
		/// <summary>Seconds of the short waits: shuffle padding, bonus moves.</summary>
		public const float MAXRESET_CROSSCOUNT = 0.15f;
		/// <summary>Seconds between two steps of a bomb blast.</summary>
		public const float BOMB_STEP_DELAY = 0.06f;
		/// <summary>Seconds the board waits, settled, before it shows a hint.</summary>
		public const float HINT_DELAY = 5f;
		/// <summary>Shuffles in a row that find no move before the level gives up.</summary>
		public const int MAX_SHUFFLE_IN_ROW = 3;

		public BoardState CurrentState = BoardState.PlayState;
		public BoardState PrevioustState = BoardState.PlayState;

		public BoardData boardData;

		/* Path */
		public List<GenericBoardTileData> PathList = new List<GenericBoardTileData>();
		private Vector2 lastPathtilePosition = new Vector2(-1, -1);
		private bool isAddNewTile;
		private int _currentCubeType = -1;

		/* Bombs */
		public List<IBombSequence> ProcessBombList = new List<IBombSequence>();
		public Dictionary<int, IBombSequence> TempBombSequencePool;
		public Dictionary<int, IBombSequence> BombSequencePool = new Dictionary<int, IBombSequence>();
		public IBombSequence TempStartTileBlast;
		public IBombSequence StartTileBlast;
		public List<GenericBoardTileData> AllBlastListForCheck = new List<GenericBoardTileData>();
		public List<GenericBoardTileData> TileNoneScoreList = new List<GenericBoardTileData>();
		private List<GenericBoardTileData> TileDrawRadiantList = new List<GenericBoardTileData>();
		private List<GenericBoardTileData> TilePathBombNoneSequenceList = new List<GenericBoardTileData>();
		private List<GenericBoardTileData> TileBlastList = new List<GenericBoardTileData>();
		private List<GenericBoardTileData> TilePathBombSequenceList = new List<GenericBoardTileData>();
		private Dictionary<int, CubeType> ChangingCubeTypeList;
		private List<int> randomCrossColorBomb = new List<int>();
		public bool isDelayForBombSequence;
		private float bombDelayCount;
		private bool isDestroyBombLastTurn;
		// How far each queued sequence has played.
		private readonly Dictionary<IBombSequence, int> bombSequenceStep = new Dictionary<IBombSequence, int>();
		private readonly List<IBombSequence> playedBombSequences = new List<IBombSequence>();

		/* Consequence markers */
		public Dictionary<int, Transform> ConsequenceList = new Dictionary<int, Transform>();
		public SpawnPool consequencePool;
		public Transform ConsequencePrefab;
		public Transform ConsequenceBossPrefab;

		/* Gravity */
		private List<GenericCube> cubeAnimList = new List<GenericCube>();
		private List<Vector2> tmpMoveBlockPosition = new List<Vector2>();
		private bool isFallToLeftSide;
		private bool isCubeHasbeenDestroy;
		public Action OnUpdateMovement;
		public Action<CubeType> OnCubeDestroy;
		private List<DropDownController> dropDownControllers = new List<DropDownController>();
		private Dictionary<int, int> cubeDropPointDictionary = new Dictionary<int, int>();
		private Dictionary<int, int> cubeButtomPointDictionary = new Dictionary<int, int>();
		private Dictionary<int, bool> _slideAvaliableAtColumn = new Dictionary<int, bool>();
		// Cubes on their way, by the hash of the cell they go to, and the range each covers.
		private readonly Dictionary<int, GenericCube> slideDictionary = new Dictionary<int, GenericCube>();
		private readonly Dictionary<GenericCube, Rect> moveRangeDictionary = new Dictionary<GenericCube, Rect>();
		private TileLayer[] tileLayerArray = { TileLayer.Top, TileLayer.Mid, TileLayer.Bottom };

		/* Hints */
		private List<NormalBoardTile> hintList = new List<NormalBoardTile>();
		private bool isAlreadyShowHint;
		private float currentHintCount;
		private bool isUpdateHintLastMove;
		private int shuffleInRow;
		private BombHint bombHint;

		/* Objectives and score */
		public int Score;
		private float scoreMultiplier = 1f;
		public List<int> GameTarget = new List<int>();
		public int JellyCount;
		public int JellyMaxCount;
		public Dictionary<CubeType, int> numberOfDestroyedCubes = new Dictionary<CubeType, int>();
		/// <summary>Path length -> paths of that length drawn.</summary>
		public Dictionary<int, int> chainLinkAnalyticsDictionary = new Dictionary<int, int>();

		/* Constraints */
		public float GameConstraint;
		public int MoveUsed;
		public event Action<int> AddMoreContraints;
		public bool isProcessMoveConsation;

		/* Boosters */
		public bool isDestroyObstacleBooster;
		public bool isShuffleBoardBooster;
		public bool isSwapingCubeBooster;
		public bool isRemoveingCubeBooster;
		private List<Vector2> swapingCube = new List<Vector2>();

		/* Turn */
		public bool hasTutorial;
		public int resetBoardCount;
		/// <summary>A path this long makes a line or surround bomb; NoOfCubeComboColorBomb a colour bomb.</summary>
		public int NoOfCubeCombo = 5;
		public int NoOfCubeComboColorBomb = 8;
		private int chocolateMakerCount;
		private int chocolateMakerTurns = 2;
		private bool isSpawnChocolateNextTurn;
		private int mineFactoryCountDown;
		private int mineFactoryTurns = 3;
		private bool isShuffling;
		private bool isEndingTurn;
		private bool isDelayAfterDestroyPathLine;
		private bool isDelayAfterCrossCube;
		private float currentDelayCount;
		private float currentDelayCrossCount;
		private List<MessageData> boardMessageData = new List<MessageData>();
		private int fruitColors = 5;

		/* Scene */
		private SpawnPool tilePool;
		private SpawnPool pathPool;
		public Transform[] TilePrefab = new Transform[2];
		public Transform[] PortalPrefab = new Transform[2];
		public Transform TeleportPrefab;
		public Transform MineFactoryPrefab;
		public Transform LinePrefab;
		public Transform LineAnchorPrefab;
		public Transform ChainLinkIndicatorPrefab;
		public Color[] TeleportColors;
		public Color[] TeleportHighlightColors;
		private float offsetX;
		private float offsetY;
		private float shareScale = 1f;
		private int topBoundary;
		private int bottomBoundary;
		private int leftBoundary;
		private int rightBoundary;
		public float boardTileZPos = 10f;
		public float cubeZPos = 0f;
		public float consequenceZPos = -10f;
		public float linePathZPos = -5f;
		private int NormalTileCount;
		private bool isInitTile;
		private bool isInitCube;

		public BombHint BombHint
		{
			get
			{
				if (bombHint == null)
				{
					bombHint = new BombHint();
				}
				return bombHint;
			}
		}

		public bool IsBoardReady()
		{
			return boardData != null && isInitTile && isInitCube;
		}

		private static LevelData Level
		{
			get { return Main.inst.currentLevelData; }
		}

		#region Load

		/// <summary>
		/// Reads StreamingAssets/Boards/&lt;boardName&gt;.xml and builds the board: tiles, their
		/// scene objects, the cubes on them, the drop points of the columns and the gel count.
		/// </summary>
		public void LoadBoardData(string boardName)
		{
			BoardSymbolUtil.InitialBoardSymbolData();
			CubeManager.inst.Clear();
			PortalManager.Clear();

			string xml = XML.LoadAppBundleXML("Boards/" + boardName + ".xml");
			if (string.IsNullOrEmpty(xml))
			{
				Debug.LogError("BoardManager.LoadBoardData: no board " + boardName);
				return;
			}
			BoardFile file = XML.DeserializeObject<BoardFile>(xml);
			fruitColors = Mathf.Clamp(file.colors, 3, 7);
			CubeManager.inst.TimeBombStartCount = file.timeBomb;
			chocolateMakerTurns = file.chocolateMaker;
			chocolateMakerCount = file.chocolateMaker;
			mineFactoryTurns = file.mineFactory;
			mineFactoryCountDown = file.mineFactory;

			boardData = new BoardData();
			boardData.Name = boardName;
			List<List<List<CubeType>>> cubesAt = new List<List<List<CubeType>>>();
			for (int y = 0; y < file.Rows.Count; y++)
			{
				string[] cells = file.Rows[y].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				List<GenericBoardTileData> row = new List<GenericBoardTileData>();
				List<List<CubeType>> rowCubes = new List<List<CubeType>>();
				for (int x = 0; x < cells.Length; x++)
				{
					List<CubeType> cellCubes = new List<CubeType>();
					row.Add(ParseCell(cells[x], x, y, cellCubes));
					rowCubes.Add(cellCubes);
				}
				boardData.TileList.Add(row);
				cubesAt.Add(rowCubes);
			}

			PrepareScene();

			topBoundary = int.MaxValue;
			leftBoundary = int.MaxValue;
			bottomBoundary = int.MinValue;
			rightBoundary = int.MinValue;
			NormalTileCount = 0;
			GenerateBoardTranformInScene();
			// Each tile object is named after its tile ("Tile34": column 3, row 4), so that it
			// can be found by name.
			foreach (List<GenericBoardTileData> row in boardData.TileList)
			{
				foreach (GenericBoardTileData tile in row)
				{
					if (tile.TileSceneObject != null)
					{
						tile.TileSceneObject.name = tile.TileName;
					}
				}
			}
			GenerateAllCubeTranformInScene();
			GenertateAllCubePoolInScene();

			List<GenericBoardTileData> bossTiles = new List<GenericBoardTileData>();
			JellyCount = 0;
			for (int y = 0; y < boardData.TileList.Count; y++)
			{
				for (int x = 0; x < boardData.TileList[y].Count; x++)
				{
					NormalBoardTile tile = boardData.TileList[y][x] as NormalBoardTile;
					if (tile == null)
					{
						continue;
					}
					foreach (CubeType type in cubesAt[y][x])
					{
						CubeManager.inst.SpawnCubeInTile(type, tile);
						if (type == CubeType.Gel)
						{
							JellyCount += 1;
						}
						else if (type == CubeType.DoubleGel)
						{
							JellyCount += 2;
						}
						else if (type == CubeType.BossTile)
						{
							bossTiles.Add(tile);
						}
					}
					_slideAvaliableAtColumn[tile.PositionHash] = true;
				}
			}
			JellyMaxCount = JellyCount;
			BossManager.SetBossTiles(bossTiles);

			// Drop point: the top playable row of each column; bottom point: its last one.
			// A column with a portal exit at its top is fed through the portal (negative).
			int rows = boardData.TileList.Count;
			int columns = boardData.TileList[0].Count;
			for (int x = 0; x < columns; x++)
			{
				int top = rows;
				int bottom = -1;
				for (int y = 0; y < rows; y++)
				{
					if (boardData.TileList[y][x] is NormalBoardTile)
					{
						top = Math.Min(top, y);
						bottom = Math.Max(bottom, y);
					}
				}
				if (top < rows && boardData.TileList[top][x].PortalData is PortalOut)
				{
					top = -1;
				}
				cubeDropPointDictionary[x] = top;
				cubeButtomPointDictionary[x] = bottom;
			}

			DropDownController dropDown = new DropDownController();
			foreach (BoardFile.Drop drop in file.Drops)
			{
				List<CubeType> types = new List<CubeType>();
				foreach (string name in drop.cubes.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
				{
					types.Add((CubeType)Enum.Parse(typeof(CubeType), name));
				}
				dropDown.GenerateDropDown(drop.column, types);
			}
			dropDownControllers = new List<DropDownController> { dropDown };

			PathList = new List<GenericBoardTileData>();
			ProcessBombList.Clear();
			BombSequencePool = new Dictionary<int, IBombSequence>();
			Score = 0;
			MoveUsed = 0;
			GameTarget.Clear();
			numberOfDestroyedCubes.Clear();
			chainLinkAnalyticsDictionary.Clear();
			isUpdateHintLastMove = false;
			CurrentState = BoardState.PlayState;
			PrevioustState = BoardState.PlayState;
		}

		/// <summary>
		/// One cell: the tile its first symbol names, with portal, teleport and mine factory
		/// data; the cube types to spawn on it go to cubes.
		/// </summary>
		private GenericBoardTileData ParseCell(string cell, int x, int y, List<CubeType> cubes)
		{
			BoardObjectType tileType = BoardSymbolUtil.GetObjectType(cell.Substring(0, 1));
			GenericBoardTileData tile;
			switch (tileType != null ? tileType.Name : "")
			{
			case "ObjectiveBoardTile":
				tile = new ObjectiveBoardTile();
				break;
			case "EmpthyBoardTile":
				tile = new EmpthyBoardTile();
				break;
			case "EmpthyBlockBoardTile":
				tile = new EmpthyBlockBoardTile();
				break;
			default:
				tile = new NormalBoardTile();
				break;
			}
			tile.PositionInBoard = new Vector2(x, y);
			if (!(tile is NormalBoardTile))
			{
				return tile;
			}

			bool hasMid = false;
			bool keepEmpty = false;
			for (int i = 1; i < cell.Length; i++)
			{
				string symbol = cell.Substring(i, 1);
				BoardObjectType type = BoardSymbolUtil.GetObjectType(symbol);
				if (type == null)
				{
					Debug.LogError("BoardManager: unknown board symbol " + symbol + " at " + x + "," + y);
					continue;
				}
				// Portals, teleports and mine factories take the character after them.
				string param = i + 1 < cell.Length ? cell.Substring(i + 1, 1) : "0";
				switch (type.DataType)
				{
				case BoardObjectType.ObjectType.Portal:
					int pairId = char.IsDigit(param[0]) ? param[0] - '0' : 0;
					tile.PortalData = type.Name == "PortalIn" ? (GenericPortal)new PortalIn(type.Name, pairId) : new PortalOut(type.Name, pairId);
					tile.PortalData.PositionInBoard = tile.PositionInBoard;
					PortalManager.AddPortal(tile.PortalData, tile.PositionInBoard);
					i++;
					continue;
				case BoardObjectType.ObjectType.Teleport:
					tile.TeleportData = new Teleport(type.Name, param[0], x * 16 + y);
					tile.TeleportData.PositionInBoard = tile.PositionInBoard;
					i++;
					continue;
				case BoardObjectType.ObjectType.MineFactory:
					tile.MineFactoryData = new MineFactory(type.Name, char.IsDigit(param[0]) ? param[0] - '0' : 0);
					tile.MineFactoryData.PositionInBoard = tile.PositionInBoard;
					i++;
					continue;
				}
				CubeType cubeType;
				if (symbol == BoardSymbolUtil.NO_CUBE)
				{
					keepEmpty = true;
					continue;
				}
				if (!TryGetCubeType(type.Name, out cubeType))
				{
					continue;
				}
				if (CubeManager.inst.cubeConfigList[(int)cubeType].TileLayer == "Mid")
				{
					hasMid = true;
				}
				cubes.Add(cubeType);
			}
			if (!hasMid && !keepEmpty)
			{
				cubes.Add(RandomFruit());
			}
			return tile;
		}

		private bool TryGetCubeType(string name, out CubeType type)
		{
			CubeType fruit = RandomFruit();
			switch (name)
			{
			case BoardSymbolUtil.RANDOM_FRUIT:
				type = fruit;
				return true;
			case "TimeBomb":
			case "HBomb":
			case "VBomb":
			case "SurroundBomb":
				type = (CubeType)Enum.Parse(typeof(CubeType), fruit + name);
				return true;
			}
			return Enum.TryParse(name, out type);
		}

		private CubeType RandomFruit()
		{
			return (CubeType)Random.Range(0, fruitColors);
		}

		/// <summary>
		/// The layers the board draws in, the pools and the prefabs (Resources "Board/..."
		/// placeholders where the scene set none).
		/// </summary>
		private void PrepareScene()
		{
			Transform boardTransform = SceneChild("1_BoardTile");
			SceneChild("3_Cubes");
			SceneChild("4_Bombs");
			Transform linePath = SceneChild("05_LinePath");
			Transform consequence = SceneChild("6_Consequence");

			tilePool = PoolManager.Pools["TilePool"];
			tilePool.transform.parent = boardTransform;
			tilePool.transform.localPosition = Vector3.zero;
			tilePool.transform.localScale = Vector3.one;
			pathPool = PoolManager.Pools["LinePath"];
			pathPool.transform.parent = linePath;
			pathPool.transform.localPosition = Vector3.zero;
			pathPool.transform.localScale = Vector3.one;
			consequencePool = PoolManager.Pools["ConsequencePool"];
			consequencePool.transform.parent = consequence;
			consequencePool.transform.localPosition = Vector3.zero;
			consequencePool.transform.localScale = Vector3.one;

			TilePrefab[0] = TilePrefab[0] ?? TilePrefabWithCollider("Board/NormalTile");
			TilePrefab[1] = TilePrefab[1] ?? TilePrefabWithCollider("Board/ObjectiveTile");
			PortalPrefab[0] = PortalPrefab[0] ?? LoadPrefab("Board/PortalIn");
			PortalPrefab[1] = PortalPrefab[1] ?? LoadPrefab("Board/PortalOut");
			TeleportPrefab = TeleportPrefab ?? LoadPrefab("Board/Teleport");
			MineFactoryPrefab = MineFactoryPrefab ?? LoadPrefab("Board/MineFactory");
			LinePrefab = LinePrefab ?? LoadPrefab("Board/LinePath");
			LineAnchorPrefab = LineAnchorPrefab ?? LoadPrefab("Board/LineAnchor");
			ChainLinkIndicatorPrefab = ChainLinkIndicatorPrefab ?? LoadPrefab("Board/ChainLinkIndicator");
			ConsequencePrefab = ConsequencePrefab ?? LoadPrefab("Board/Consequence");
			ConsequenceBossPrefab = ConsequenceBossPrefab ?? LoadPrefab("Board/ConsequenceBoss");
			if (TeleportColors == null || TeleportColors.Length < 26)
			{
				TeleportColors = new Color[26];
				TeleportHighlightColors = new Color[26];
				// One hue per group letter, the highlight paler.
				for (int i = 0; i < 26; i++)
				{
					float h = i / 26f * 6f;
					float r = Mathf.Clamp01(Math.Abs(h - 3f) - 1f);
					float g = Mathf.Clamp01(2f - Math.Abs(h - 2f));
					float b = Mathf.Clamp01(2f - Math.Abs(h - 4f));
					TeleportColors[i] = new Color(r, g, b, 1f);
					TeleportHighlightColors[i] = new Color(0.5f + r * 0.5f, 0.5f + g * 0.5f, 0.5f + b * 0.5f, 1f);
				}
			}
		}

		/// <summary>
		/// The child of that name; made when the scene has none.
		/// </summary>
		private Transform SceneChild(string name)
		{
			Transform child = transform.Find(name);
			if (child == null)
			{
				child = new GameObject(name).transform;
				child.parent = transform;
				child.localPosition = Vector3.zero;
				child.localScale = Vector3.one;
			}
			return child;
		}

		private static Transform LoadPrefab(string path)
		{
			return (Transform)Resources.Load(path, typeof(Transform));
		}

		/// <summary>
		/// A tile catches the pointer with a box of one tile.
		/// </summary>
		private static Transform TilePrefabWithCollider(string path)
		{
			Transform prefab = LoadPrefab(path);
			BoxCollider box = prefab.GetComponent<BoxCollider>();
			if (box == null)
			{
				box = prefab.gameObject.AddComponent<BoxCollider>();
			}
			box.size = new Vector3(GenericBoardTileData.TILE_WIDTH, GenericBoardTileData.TILE_HEIGHT, 1f);
			// On the tile sprite, which the cubes sit on 30 units below the tile (InitCube).
			box.center = new Vector3(0f, -30f, 0f);
			return prefab;
		}

		private void ScanBoardBoundary(int x, int y)
		{
			topBoundary = Math.Min(topBoundary, y);
			bottomBoundary = Math.Max(bottomBoundary, y);
			leftBoundary = Math.Min(leftBoundary, x);
			rightBoundary = Math.Max(rightBoundary, x);
		}

		/// <summary>
		/// Scales the playable tiles to fit the screen's width (never above 1) and places their
		/// middle at the middle of the screen.
		/// </summary>
		private void CenterBoard(int top, int bottom, int left, int right)
		{
			float screenWidth = Screen.width / Main.APP_SCALE;
			float screenHeight = Screen.height / Main.APP_SCALE;
			float boardWidth = (right - left + 1) * GenericBoardTileData.TILE_WIDTH;
			float boardHeight = (bottom - top + 1) * GenericBoardTileData.TILE_HEIGHT;
			shareScale = Mathf.Min(1f, Mathf.Min((screenWidth - 20f) / boardWidth, (screenHeight * 0.7f) / boardHeight));
			float middleX = GenericBoardTileData.STARTLOCATION_X + (left + right) * 0.5f * GenericBoardTileData.TILE_WIDTH;
			float middleY = GenericBoardTileData.STARTLOCATION_Y - (top + bottom) * 0.5f * GenericBoardTileData.TILE_HEIGHT;
			Vector3 parent = transform.position;
			offsetX = screenWidth * 0.5f - parent.x - middleX * shareScale;
			offsetY = screenHeight * 0.5f - parent.y - middleY * shareScale;
		}

		/// <summary>
		/// Puts every object of the board back in its pool.
		/// </summary>
		public void DestroyPool()
		{
			foreach (SpawnPool pool in new[] { tilePool, pathPool, consequencePool })
			{
				if (pool != null)
				{
					pool.DespawnAll();
				}
			}
			if (PoolManager.Pools.ContainsKey("CubePool"))
			{
				PoolManager.Pools["CubePool"].DespawnAll();
			}
			ConsequenceList.Clear();
			CubeManager.inst.Clear();
			BombHint.Hide();
		}

		#endregion

		#region Update

		/// <summary>
		/// Plays the board one frame; true when it is settled: nothing falls, blasts or waits.
		/// </summary>
		public bool UpdateData()
		{
			if (!IsBoardReady())
			{
				return false;
			}

			if (Level != null && Level.constraint == LevelData.CONSTRAINT.TimeAttack && CurrentState != BoardState.FinalizeState && GameConstraint > 0f)
			{
				GameConstraint = Mathf.Max(0f, GameConstraint - Time.deltaTime);
			}

			ProcessOutputMessages();

			if (isDelayForBombSequence)
			{
				bombDelayCount += Time.deltaTime;
				if (bombDelayCount >= BOMB_STEP_DELAY)
				{
					isDelayForBombSequence = false;
				}
			}

			if (isDelayAfterCrossCube)
			{
				currentDelayCrossCount += Time.deltaTime;
				if (currentDelayCrossCount >= MAXRESET_CROSSCOUNT)
				{
					isDelayAfterCrossCube = false;
				}
			}

			if (isDelayAfterDestroyPathLine)
			{
				if (CurrentState == BoardState.ReadyState)
				{
					PrevioustState = CurrentState;
					CurrentState = BoardState.PlayState;
				}
				currentDelayCount += Time.deltaTime;
				if (currentDelayCount < MAXRESET_COUNT)
				{
					return false;
				}
				isDelayAfterDestroyPathLine = false;
				ProcessBoardMessages();
			}

			if (isShuffling)
			{
				return false;
			}

			isCubeHasbeenDestroy = false;
			UpdateMoveMent();
			ProcessOutputMessages();
			CollectDroppedCubes();

			bool busy = ProcessBombList.Count > 0 || isDelayForBombSequence || boardMessageData.Count > 0
				|| cubeAnimList.Count > 0 || CheckAllCubeIsMoving();
			if (busy)
			{
				if (CurrentState == BoardState.ReadyState)
				{
					PrevioustState = CurrentState;
					CurrentState = BoardState.PlayState;
				}
				return false;
			}
			if (PathList.Count > 0)
			{
				return false;
			}

			if (isEndingTurn)
			{
				isEndingTurn = false;
				ProcessSpawnCreep();
				ProcessMineFactory();
				isDestroyBombLastTurn = false;
				playedBombSequences.Clear();
				BombSequencePool = new Dictionary<int, IBombSequence>();
			}

			if (CurrentState == BoardState.PlayState)
			{
				PrevioustState = CurrentState;
				CurrentState = BoardState.ReadyState;
			}

			if (CurrentState == BoardState.ReadyState && !isProcessMoveConsation)
			{
				if (!isUpdateHintLastMove)
				{
					isUpdateHintLastMove = true;
					FindBoardHint();
					if (hintList.Count == 0 && !CubeManager.inst.CheckBombGameEnd() && GameConstraint > 0f)
					{
						StartNoMoveShuffle();
						return false;
					}
					shuffleInRow = 0;
				}
				currentHintCount += Time.deltaTime;
				if (currentHintCount >= HINT_DELAY && !isAlreadyShowHint && !hasTutorial)
				{
					isAlreadyShowHint = true;
					BombHint.Show(hintList);
				}
			}
			return true;
		}

		/// <summary>
		/// No move is left: the game scene shows it and waits while the board shuffles; after
		/// too many shuffles in a row without a move the level asks the player instead.
		/// </summary>
		private void StartNoMoveShuffle()
		{
			resetBoardCount++;
			shuffleInRow++;
			MessageData msg = new MessageData();
			msg.To = (int)SceneManagerState.PROCESS_BOARD;
			msg.From = (int)SceneManagerState.PROCESS_BOARD;
			if (shuffleInRow > MAX_SHUFFLE_IN_ROW)
			{
				msg.EventType = 7;
				SceneManager.inst.PushMessageData(msg);
				return;
			}
			msg.EventType = (int)BOARD_EVENT.NO_MORE_MOVE;
			SceneManager.inst.PushMessageData(msg);
			AudioManager.inst.PlayBoardSfx(BOARD_SFX.SHUFFLE, 0f);
			StartCoroutine(ShuffleCubesInBoard());
		}

		/// <summary>
		/// Takes in what the cubes report: destroyed cubes leave their slot (counted for the
		/// objectives), obstacles with more life step down, a double gel leaves a gel.
		/// </summary>
		private void ProcessOutputMessages()
		{
			for (int y = 0; y < boardData.TileList.Count; y++)
			{
				for (int x = 0; x < boardData.TileList[y].Count; x++)
				{
					NormalBoardTile tile = boardData.TileList[y][x] as NormalBoardTile;
					if (tile == null)
					{
						continue;
					}
					for (int layer = 0; layer < 3; layer++)
					{
						GenericCube cube = tile.LayerCubeData[layer];
						if (cube == null || cube.OutputMessageList.Count == 0)
						{
							continue;
						}
						List<MessageData> messages = cube.OutputMessageList;
						cube.ClearOutputMessageList();
						foreach (MessageData message in messages)
						{
							if (message.EventType == (int)GenericCube.CubeEventType.DirectDestroyCube
								|| message.EventType == (int)GenericCube.CubeEventType.InDirectDestroy)
							{
								CubeDestroyed(tile, layer, cube);
								break;
							}
						}
					}
				}
			}
		}

		private void CubeDestroyed(NormalBoardTile tile, int layer, GenericCube cube)
		{
			CubeType type = cube.Type;
			isCubeHasbeenDestroy = true;
			int count;
			numberOfDestroyedCubes.TryGetValue(type, out count);
			numberOfDestroyedCubes[type] = count + 1;

			CubeType normal = CubeManager.ChangeBombTypeToNormal(type);
			if (normal <= CubeType.CUBETYPE_NORMAL_GEM_6)
			{
				ProcessTargetCube((LevelData.TARGET_TYPE)(int)normal);
			}

			switch (type)
			{
			case CubeType.Block2:
			case CubeType.Block3:
			case CubeType.Block4:
			case CubeType.BreakableDropDown2:
			case CubeType.BreakableDropDown3:
			case CubeType.BreakableDropDown4:
				// One life less: the next lower type takes its place.
				CubeManager.inst.SpawnCubeInTile(type - 1, tile);
				return;
			case CubeType.IceMaker:
				CubeManager.inst.SpawnCubeInTile(CubeType.CrackedIceMaker, tile);
				return;
			case CubeType.DoubleGel:
				JellyCount = Math.Max(0, JellyCount - 1);
				CubeManager.inst.SpawnCubeInTile(CubeType.Gel, tile);
				return;
			case CubeType.Gel:
				JellyCount = Math.Max(0, JellyCount - 1);
				break;
			case CubeType.BossTile:
				HitBoss();
				return;
			}
			tile.LayerCubeData[layer] = null;
			CubeManager.inst.DeSpawnCube(cube);
			RemoveSlideDictionaryStatus(cube);
		}

		/// <summary>
		/// A hit on the boss counts for the first target; when the targets are met the boss
		/// leaves the board.
		/// </summary>
		private void HitBoss()
		{
			if (Level == null || Level.objective != LevelData.OBJECTIVE.DefeatBoss || GameTarget.Count == 0)
			{
				return;
			}
			GameTarget[0]++;
			if (GameTarget[0] < Level.targetNumber[0])
			{
				return;
			}
			foreach (List<GenericBoardTileData> row in boardData.TileList)
			{
				foreach (GenericBoardTileData tile in row)
				{
					if (BossManager.IsBossTile(tile))
					{
						CubeManager.inst.DeSpawnCube(tile.LayerCubeData[1]);
						tile.LayerCubeData[1] = null;
					}
				}
			}
			BossManager.SetBossTiles(new List<GenericBoardTileData>());
		}

		/// <summary>
		/// A cube that drops to the bottom (the beach ball) is collected when it rests on an
		/// objective tile.
		/// </summary>
		private void CollectDroppedCubes()
		{
			foreach (List<GenericBoardTileData> row in boardData.TileList)
			{
				foreach (GenericBoardTileData item in row)
				{
					ObjectiveBoardTile tile = item as ObjectiveBoardTile;
					if (tile == null || tile.LayerCubeData[1] == null || tile.LayerCubeData[1].Type != CubeType.BeachBall)
					{
						continue;
					}
					GenericCube cube = tile.LayerCubeData[1];
					if (cube.SceneObject != null && AnimationDriver.IsMoving(cube.SceneObjectTransition))
					{
						continue;
					}
					SFXManager.inst.PlaySpriteFX(SPRITE_FX_TYPE.BOOMPARTICLE, tile.TileSceneObject.position.x, tile.TileSceneObject.position.y);
					Score += (int)(CubeManager.inst.cubeConfigList[cube.TypeId].CombineScore * scoreMultiplier);
					if (Level != null && Level.objective == LevelData.OBJECTIVE.DropToBottom && GameTarget.Count > 0)
					{
						GameTarget[0]++;
					}
					int count;
					numberOfDestroyedCubes.TryGetValue(cube.Type, out count);
					numberOfDestroyedCubes[cube.Type] = count + 1;
					tile.LayerCubeData[1] = null;
					CubeManager.inst.DeSpawnCube(cube);
				}
			}
		}

		/// <summary>
		/// Board messages of a cleared path: EventType 0 puts a new bomb (Data[1]) at the tile
		/// the path ended on (Data[0]).
		/// </summary>
		private void ProcessBoardMessages()
		{
			foreach (MessageData message in boardMessageData)
			{
				if (message.EventType != 0 || message.Data.Count < 2)
				{
					continue;
				}
				Vector2 position = (Vector2)message.Data[0];
				CubeType type = (CubeType)message.Data[1];
				NormalBoardTile tile = boardData.TileList[(int)position.y][(int)position.x] as NormalBoardTile;
				if (tile == null || tile.LayerCubeData[1] != null)
				{
					continue;
				}
				CubeManager.inst.SpawnCubeInTile(type, tile);
				SFXManager.inst.PlaySpriteFX(SPRITE_FX_TYPE.BOOMWHITE, tile.TileSceneObject.position.x, tile.TileSceneObject.position.y);
			}
			boardMessageData.Clear();
		}

		/// <summary>
		/// Every mineFactoryTurns moves, each mine factory turns the fruit on its tile into a
		/// time bomb of that fruit.
		/// </summary>
		private void ProcessMineFactory()
		{
			if (mineFactoryCountDown > 0)
			{
				return;
			}
			mineFactoryCountDown = mineFactoryTurns;
			foreach (List<GenericBoardTileData> row in boardData.TileList)
			{
				foreach (GenericBoardTileData tile in row)
				{
					if (tile.MineFactoryData == null || !(tile is NormalBoardTile) || tile.LayerCubeData[1] == null)
					{
						continue;
					}
					CubeType type = tile.LayerCubeData[1].Type;
					if (type <= CubeType.CUBETYPE_NORMAL_GEM_6)
					{
						CubeManager.inst.SpawnCubeInTile(type + (int)CubeType.CUBETYPE_SIMPLE_BOMB1, (NormalBoardTile)tile);
					}
				}
			}
		}

		#endregion

		#region Gravity

		/// <summary>
		/// Lets pieces fall and slide, then feeds each column whose top cell is empty with a new
		/// cube from above (a waiting drop first, else a random fruit).
		/// </summary>
		private void ScanBoardColumn()
		{
			ScanBoardForCrossTile();
			for (int x = 0; x < boardData.TileList[0].Count; x++)
			{
				int top;
				if (!cubeDropPointDictionary.TryGetValue(x, out top) || top >= boardData.TileList.Count)
				{
					continue;
				}
				if (top < 0)
				{
					FeedThroughPortal(x);
					continue;
				}
				NormalBoardTile tile = boardData.TileList[top][x] as NormalBoardTile;
				if (tile == null || tile.LayerCubeData[1] != null || tile.LayerCubeData[0] != null)
				{
					continue;
				}
				CubeType type = RandomFruit();
				foreach (DropDownController controller in dropDownControllers)
				{
					CubeType dropType;
					if (controller.TryTakeNext(x, out dropType))
					{
						type = dropType;
						break;
					}
				}
				CubeManager.inst.SpawnCubeInTile(type, tile);
				GenericCube cube = tile.LayerCubeData[1];
				if (cube == null)
				{
					continue;
				}
				cube.SceneObject.localPosition = cube.PositionInScene + new Vector3(0f, GenericBoardTileData.TILE_HEIGHT, 0f);
				AnimationDriver.SetupMovingSprite(cube.SceneObjectTransition, cube.PositionInScene + new Vector3(0f, 0f, 50f),
					PhysicsUtil.GetTimeFromDistance(GenericBoardTileData.TILE_HEIGHT), Mathf.Lerp);
				cubeAnimList.Add(cube);
				slideDictionary[tile.PositionHash] = cube;
				isUpdateHintLastMove = false;
				currentHintCount = 0f;
			}
		}

		/// <summary>
		/// A column topped by a portal exit takes the piece resting on the entry of its pair.
		/// </summary>
		private void FeedThroughPortal(int column)
		{
			int pair = PortalManager.GetPortalIdAtColumn(column);
			Vector2? entry = PortalManager.GetPortalInPosition(pair);
			Vector2? exit = PortalManager.GetPortalOutPosition(pair);
			if (pair == -1 || entry == null || exit == null)
			{
				return;
			}
			NormalBoardTile inTile = boardData.TileList[(int)entry.Value.y][(int)entry.Value.x] as NormalBoardTile;
			NormalBoardTile outTile = boardData.TileList[(int)exit.Value.y][(int)exit.Value.x] as NormalBoardTile;
			if (inTile == null || outTile == null || outTile.LayerCubeData[1] != null || outTile.LayerCubeData[0] != null)
			{
				return;
			}
			GenericCube cube = inTile.LayerCubeData[1];
			if (cube == null || cube.SceneObject == null || inTile.LayerCubeData[0] != null || cube.OutputMessageList.Count > 0
				|| !CubeManager.inst.cubeConfigList[cube.TypeId].IsMovable || AnimationDriver.IsMoving(cube.SceneObjectTransition))
			{
				return;
			}
			inTile.LayerCubeData[1] = null;
			outTile.LayerCubeData[1] = cube;
			cube.SetBoardPosition((int)exit.Value.x, (int)exit.Value.y);
			cube.SceneObject.localPosition = cube.PositionInScene + new Vector3(0f, GenericBoardTileData.TILE_HEIGHT, 0f);
			AnimationDriver.SetupMovingSprite(cube.SceneObjectTransition, cube.PositionInScene + new Vector3(0f, 0f, 50f),
				PhysicsUtil.GetTimeFromDistance(GenericBoardTileData.TILE_HEIGHT), Mathf.Lerp);
			cubeAnimList.Add(cube);
			AudioManager.inst.PlayBoardSfx(BOARD_SFX.PORTAL_ENGAGE, 0f);
			isUpdateHintLastMove = false;
			currentHintCount = 0f;
		}

		private void RemoveSlideDictionaryStatus(GenericCube cube)
		{
			foreach (int hash in slideDictionary.Where(p => p.Value == cube).Select(p => p.Key).ToList())
			{
				slideDictionary.Remove(hash);
			}
			moveRangeDictionary.Remove(cube);
		}

		private void RemoveSlideDictionaryStatus(int hash)
		{
			slideDictionary.Remove(hash);
		}

		/// <summary>
		/// Records a move: the cube goes to the cell (toX, toY) from (fromX, fromY).
		/// </summary>
		private void AddMoveMentRangeStatus(GenericCube cube, float toX, float fromX, float toY, float fromY, bool isSlide)
		{
			slideDictionary[GenericCube.GetPositionHash(new Vector2(toX, toY))] = cube;
			moveRangeDictionary[cube] = new Rect(Math.Min(toX, fromX), Math.Min(toY, fromY), Math.Abs(toX - fromX), Math.Abs(toY - fromY));
		}

		#endregion

		#region Input and path

		/// <summary>
		/// The pointer over the board: the first tile starts a path, a neighbour that fits
		/// joins it, an earlier tile of the path cuts it back there. True while a path is
		/// being drawn.
		/// </summary>
		public bool HitTest(Vector2 position, Ray ray)
		{
			if (!IsBoardReady() || CurrentState != BoardState.ReadyState)
			{
				return false;
			}
			GenericBoardTileData hitTile = null;
			float nearest = float.MaxValue;
			foreach (List<GenericBoardTileData> row in boardData.TileList)
			{
				foreach (GenericBoardTileData tile in row)
				{
					if (!(tile is NormalBoardTile) || tile.ObjectCollider == null)
					{
						continue;
					}
					RaycastHit hit;
					if (tile.ObjectCollider.Raycast(ray, out hit, 100000f) && hit.distance < nearest)
					{
						nearest = hit.distance;
						hitTile = tile;
					}
				}
			}
			if (hitTile == null)
			{
				return PathList.Count > 0;
			}

			if (PathList.Count == 0)
			{
				if (!CanStartPath(hitTile))
				{
					return false;
				}
				AddToPath(hitTile);
				foreach (List<GenericBoardTileData> row in boardData.TileList)
				{
					foreach (GenericBoardTileData tile in row)
					{
						if (tile is NormalBoardTile && tile.ObjectCollider != null)
						{
							tile.reduceCollision();
						}
					}
				}
				return true;
			}

			if (hitTile.PositionInBoard == PathList[PathList.Count - 1].PositionInBoard)
			{
				return true;
			}
			if (PathList.Contains(hitTile))
			{
				TrimTilePathAt(hitTile);
				return true;
			}
			// A booster takes a single tile.
			if (isDestroyObstacleBooster || isShuffleBoardBooster || isSwapingCubeBooster || isRemoveingCubeBooster)
			{
				return true;
			}
			if (CheckAddTileDataToTilePath(hitTile))
			{
				AddToPath(hitTile);
			}
			return true;
		}

		/// <summary>
		/// The first tile: what a booster needs (an obstacle to destroy, any tile to shuffle, a
		/// free piece to switch), or else the path rules.
		/// </summary>
		private bool CanStartPath(GenericBoardTileData tile)
		{
			if (isDestroyObstacleBooster)
			{
				GenericCube cover = tile.LayerCubeData[0];
				GenericCube mid = tile.LayerCubeData[1];
				return cover != null || (mid != null && mid.Type > CubeType.ColorBomb && mid.Type != CubeType.BossTile && CubeManager.inst.cubeConfigList[mid.TypeId].IsDesBlast);
			}
			if (isShuffleBoardBooster)
			{
				return true;
			}
			if (isSwapingCubeBooster)
			{
				GenericCube mid = tile.LayerCubeData[1];
				return mid != null && tile.LayerCubeData[0] == null && CubeManager.inst.cubeConfigList[mid.TypeId].IsMovable;
			}
			return CheckAddTileDataToTilePath(tile);
		}

		private void AddToPath(GenericBoardTileData tile)
		{
			PathList.Add(tile);
			isAddNewTile = true;
			lastPathtilePosition = tile.PositionInBoard;
			if (tile.LayerCubeData[1] != null)
			{
				CubeManager.inst.SetAnimState(ANIM_STATE.BOUNCE, tile.LayerCubeData[1]);
			}
			ProcessDraw();
		}

		/// <summary>
		/// Redraws the path: its line, the radiance it will clear, the blasts of the bombs on
		/// it (or of the two bombs it combines) and their markers, the chain-link glow.
		/// </summary>
		private void ProcessDraw()
		{
			TileDrawRadiantList.Clear();
			TileBlastList.Clear();
			TileNoneScoreList.Clear();
			AllBlastListForCheck.Clear();
			TempBombSequencePool = null;
			TempStartTileBlast = null;

			if (PathList.Count == 2 && IsCombineBomb())
			{
				ProcessCombineBomb();
			}
			else
			{
				foreach (GenericBoardTileData tile in PathList)
				{
					if (tile is NormalBoardTile && CheckIsBombInside((NormalBoardTile)tile) && !AllBlastListForCheck.Contains(tile))
					{
						CheckBombCubeSequence((NormalBoardTile)tile, -1);
					}
				}
			}
			foreach (GenericBoardTileData tile in PathList)
			{
				if (tile is NormalBoardTile && tile.LayerCubeData[1] != null)
				{
					CheckRadianceCombineCube((NormalBoardTile)tile);
				}
			}
			if (TempBombSequencePool != null)
			{
				foreach (IBombSequence sequence in TempBombSequencePool.Values)
				{
					foreach (GenericBoardTileData tile in sequence.TileList)
					{
						if (tile != null && !TileBlastList.Contains(tile))
						{
							TileBlastList.Add(tile);
						}
					}
				}
			}

			if (consequencePool != null)
			{
				consequencePool.DespawnAll();
			}
			ConsequenceList.Clear();
			ProcessConsequence();
			GenerateConnectionLine();
			_currentCubeType = CheckCubeTypeInPathList();

			StopGlowingObjective();
			int chainLink = CheckValidChainLinkObjective(PathList.Count);
			if (chainLink >= 0 && GUIManager.inst != null)
			{
				GUIManager.inst.PlayGlowingObjective(chainLink, true);
			}
		}

		private void ResetAllTileCollider()
		{
			if (boardData == null)
			{
				return;
			}
			foreach (List<GenericBoardTileData> row in boardData.TileList)
			{
				foreach (GenericBoardTileData tile in row)
				{
					if (tile is NormalBoardTile && tile.ObjectCollider != null)
					{
						tile.resetCollision();
					}
				}
			}
		}

		private bool IsPumpkinType(CubeType type)
		{
			return type.ToString().Contains("Pumpkin");
		}

		#endregion

		#region Bombs

		private void CheckBombCubeSequence(NormalBoardTile tile)
		{
			CheckBombCubeSequence(tile, -1);
		}

		/// <summary>
		/// The blast of two bombs combined at the tile: CrossBomb (its row and column),
		/// GrandCross (three rows and three columns), LargeSurroundBomb (5x5), ScreenBomb (the
		/// whole board), CrossColor (the fruits of a colour become line bombs) and DoubleColor
		/// (the fruits of a colour blast 3x3).
		/// </summary>
		private void CheckBombCubeCombineSequence(NormalBoardTile tile, CubeType combineType)
		{
			IBombSequence sequence = new BombSequenceData();
			sequence.Type = combineType;
			sequence.OriginateTile = tile;
			sequence.IsDelayForOriginalTile = true;
			int cx = (int)tile.PositionInBoard.x;
			int cy = (int)tile.PositionInBoard.y;
			int rows = boardData.TileList.Count;
			int columns = boardData.TileList[0].Count;
			List<GenericBoardTileData> tiles = new List<GenericBoardTileData>();

			CubeType colour = CubeType.Apple;
			foreach (GenericBoardTileData pathTile in PathList)
			{
				GenericCube cube = pathTile.LayerCubeData[1];
				if (cube != null && cube.Type != CubeType.ColorBomb)
				{
					colour = CubeManager.ChangeBombTypeToNormal(cube.Type);
					break;
				}
			}
			if (colour > CubeType.CUBETYPE_NORMAL_GEM_6)
			{
				colour = (CubeType)GetSurroundCubeType(tile.PositionInBoard);
			}

			switch (combineType)
			{
			case CubeType.CrossBomb:
			case CubeType.GrandCross:
				int width = combineType == CubeType.CrossBomb ? 0 : 1;
				sequence.BombStep = 2 * (2 * width + 1);
				for (int y = 0; y < rows; y++)
				{
					for (int x = 0; x < columns; x++)
					{
						if (Math.Abs(x - cx) <= width || Math.Abs(y - cy) <= width)
						{
							tiles.Add(boardData.TileList[y][x]);
						}
					}
				}
				break;
			case CubeType.LargeSurroundBomb:
				sequence.BombStep = 25;
				for (int y = cy - 2; y <= cy + 2; y++)
				{
					for (int x = cx - 2; x <= cx + 2; x++)
					{
						if (x >= 0 && x < columns && y >= 0 && y < rows)
						{
							tiles.Add(boardData.TileList[y][x]);
						}
					}
				}
				break;
			case CubeType.ScreenBomb:
				sequence.BombStep = columns;
				foreach (List<GenericBoardTileData> row in boardData.TileList)
				{
					tiles.AddRange(row);
				}
				break;
			case CubeType.CrossColor:
			case CubeType.DoubleColor:
				sequence.BombStep = 8;
				randomCrossColorBomb.Clear();
				foreach (List<GenericBoardTileData> row in boardData.TileList)
				{
					foreach (GenericBoardTileData item in row)
					{
						GenericCube cube = item.LayerCubeData != null ? item.LayerCubeData[1] : null;
						if (!(item is NormalBoardTile) || cube == null || cube.Type > CubeType.TimeRoller || CubeManager.ChangeBombTypeToNormal(cube.Type) != colour || PathList.Contains(item))
						{
							continue;
						}
						if (combineType == CubeType.CrossColor)
						{
							// Each fruit of the colour becomes a line bomb of it, across or down at random.
							string shape = Random.Range(0, 2) == 0 ? "HBomb" : "VBomb";
							ChangingCubeTypeList[item.PositionHash] = (CubeType)Enum.Parse(typeof(CubeType), colour + shape);
							randomCrossColorBomb.Add(item.PositionHash);
							tiles.Add(item);
						}
						else
						{
							int ix = (int)item.PositionInBoard.x;
							int iy = (int)item.PositionInBoard.y;
							for (int y = iy - 1; y <= iy + 1; y++)
							{
								for (int x = ix - 1; x <= ix + 1; x++)
								{
									if (x >= 0 && x < columns && y >= 0 && y < rows && !tiles.Contains(boardData.TileList[y][x]))
									{
										tiles.Add(boardData.TileList[y][x]);
									}
								}
							}
						}
					}
				}
				break;
			}

			foreach (GenericBoardTileData item in tiles)
			{
				if (!(item is NormalBoardTile) || PathList.Contains(item) || AllBlastListForCheck.Contains(item))
				{
					continue;
				}
				if (item.LayerCubeData[0] == null && item.LayerCubeData[1] == null && item.LayerCubeData[2] == null)
				{
					continue;
				}
				if (BossManager.CheckIsContainBossTile(sequence.TileList, item))
				{
					continue;
				}
				AllBlastListForCheck.Add(item);
				sequence.TileList.Add(item);
				sequence.TileRaduisList.Add(GetRadianceBlast((NormalBoardTile)item));
			}
			AllBlastListForCheck.Add(tile);
			if (TempBombSequencePool == null)
			{
				TempBombSequencePool = new Dictionary<int, IBombSequence>();
			}
			TempBombSequencePool[tile.PositionHash] = sequence;
		}

		/// <summary>
		/// Sets off the bomb at that position: its blast (already in TempBombSequencePool) is
		/// queued and the bomb itself destroyed.
		/// </summary>
		public void DestroyBombInList(Vector2 position)
		{
			NormalBoardTile tile = boardData.TileList[(int)position.y][(int)position.x] as NormalBoardTile;
			if (tile == null)
			{
				return;
			}
			MergeTempBombSequences();
			IBombSequence sequence;
			if (BombSequencePool.TryGetValue(tile.PositionHash, out sequence))
			{
				QueueBombSequence(sequence);
			}
			GenericCube bomb = tile.LayerCubeData[1];
			if (bomb != null && bomb.OutputMessageList.Count == 0)
			{
				Score += (int)(CubeManager.inst.cubeConfigList[bomb.TypeId].CombineScore * scoreMultiplier);
				bomb.Destroy();
			}
			AllBlastListForCheck.Clear();
			CurrentState = CurrentState == BoardState.FinalizeState ? CurrentState : BoardState.PlayState;
		}

		private void MergeTempBombSequences()
		{
			if (TempBombSequencePool == null)
			{
				return;
			}
			foreach (KeyValuePair<int, IBombSequence> pair in TempBombSequencePool)
			{
				BombSequencePool[pair.Key] = pair.Value;
			}
			TempBombSequencePool = null;
		}

		private void QueueBombSequence(IBombSequence sequence)
		{
			if (sequence == null || playedBombSequences.Contains(sequence))
			{
				return;
			}
			playedBombSequences.Add(sequence);
			ProcessBombList.Add(sequence);
			bombSequenceStep[sequence] = 0;
		}

		/// <summary>
		/// Plays one step of the first queued blast: BombStep tiles of it go off (all of them
		/// for a BombNoneSequenceData), with the radiance around them; bombs caught go off in
		/// turn.
		/// </summary>
		private void ProcessBombSequence()
		{
			if (ProcessBombList.Count == 0)
			{
				return;
			}
			IBombSequence sequence = ProcessBombList[0];
			if (sequence == null)
			{
				ProcessBombList.RemoveAt(0);
				return;
			}
			if (!sequence.IsPlayOriginTileEffectDone)
			{
				sequence.IsPlayOriginTileEffectDone = true;
				PlayBombEffect(sequence);
			}
			int step;
			bombSequenceStep.TryGetValue(sequence, out step);
			int perStep = sequence is BombNoneSequenceData || sequence.BombStep <= 0 ? sequence.TileList.Count : sequence.BombStep;
			int end = Math.Min(sequence.TileList.Count, step + Math.Max(1, perStep));
			for (int i = step; i < end; i++)
			{
				GenericBoardTileData tile = sequence.TileList[i];
				if (tile == null)
				{
					continue;
				}
				BlastTile(tile);
				if (i < sequence.TileRaduisList.Count && sequence.TileRaduisList[i] != null)
				{
					foreach (GenericBoardTileData near in sequence.TileRaduisList[i])
					{
						if (near != null && !sequence.TileList.Contains(near))
						{
							BlastTile(near);
						}
					}
				}
			}
			bombSequenceStep[sequence] = end;
			if (end >= sequence.TileList.Count)
			{
				sequence.IsPlayEffectTileDone = true;
				ProcessBombList.Remove(sequence);
				bombSequenceStep.Remove(sequence);
			}
			isDelayForBombSequence = true;
			bombDelayCount = 0f;
		}

		private void PlayBombEffect(IBombSequence sequence)
		{
			GenericBoardTileData origin = sequence.OriginateTile;
			float x = origin != null ? origin.TileSceneObject.position.x : 0f;
			float y = origin != null ? origin.TileSceneObject.position.y : 0f;
			string name = sequence.Type.ToString();
			STREAK_FX_TYPE streak = STREAK_FX_TYPE.COLOR;
			if (name.Contains("SurroundBomb"))
			{
				streak = sequence.Type == CubeType.LargeSurroundBomb ? STREAK_FX_TYPE.LARGESURROUNDBOMB : STREAK_FX_TYPE.SURROUND;
			}
			else if (name.Contains("HBomb"))
			{
				streak = STREAK_FX_TYPE.HORISONTAL;
			}
			else if (name.Contains("VBomb"))
			{
				streak = STREAK_FX_TYPE.VERTICAL;
			}
			else if (sequence.Type == CubeType.GrandCross || sequence.Type == CubeType.CrossBomb)
			{
				streak = STREAK_FX_TYPE.GRANDCROSS;
			}
			SFXManager.inst.PlayStreakFX(streak, x, y);
			AudioManager.inst.PlayBoardSfx(BOARD_SFX.BOMB_EXPLODE, 0f);
		}

		/// <summary>
		/// A blast reaches the tile: a cover takes the hit for what is under it; otherwise the
		/// piece and the gel under it go, scoring; a bomb caught sets off its own blast.
		/// </summary>
		private void BlastTile(GenericBoardTileData tile)
		{
			if (!(tile is NormalBoardTile))
			{
				return;
			}
			GenericCube cover = tile.LayerCubeData[0];
			if (cover != null)
			{
				if (cover.OutputMessageList.Count == 0 && CubeManager.inst.cubeConfigList[cover.TypeId].IsDesBlast)
				{
					if (cover.Type == CubeType.Cage)
					{
						SFXManager.inst.PlayIceBreak(ICE_FX_TYPE.ICE_CAGE, tile.TileSceneObject.position.x, tile.TileSceneObject.position.y);
						AudioManager.inst.PlayBoardSfx(BOARD_SFX.FLAKE_CRACK, 0f);
					}
					Score += (int)(CubeManager.inst.cubeConfigList[cover.TypeId].CombineScore * scoreMultiplier);
					cover.InDirectDestroy();
				}
				return;
			}
			GenericCube mid = tile.LayerCubeData[1];
			if (mid != null && mid.OutputMessageList.Count == 0 && CubeManager.inst.cubeConfigList[mid.TypeId].IsDesBlast)
			{
				if (CheckIsBombInside((NormalBoardTile)tile))
				{
					IBombSequence chained;
					if (!BombSequencePool.TryGetValue(tile.PositionHash, out chained))
					{
						TempBombSequencePool = null;
						CheckBombCubeSequence((NormalBoardTile)tile, -1);
						MergeTempBombSequences();
						AllBlastListForCheck.Clear();
						BombSequencePool.TryGetValue(tile.PositionHash, out chained);
					}
					QueueBombSequence(chained);
				}
				if (mid.Type == CubeType.Chocolate)
				{
					isSpawnChocolateNextTurn = false;
					chocolateMakerCount = chocolateMakerTurns;
				}
				SFXManager.inst.PlaySpriteFX(SPRITE_FX_TYPE.BOOM, tile.TileSceneObject.position.x, tile.TileSceneObject.position.y);
				Score += (int)(CubeManager.inst.cubeConfigList[mid.TypeId].CombineScore * scoreMultiplier);
				if (OnCubeDestroy != null)
				{
					OnCubeDestroy(mid.Type);
				}
				mid.InDirectDestroy();
			}
			GenericCube bottom = tile.LayerCubeData[2];
			if (bottom != null && bottom.OutputMessageList.Count == 0 && CubeManager.inst.cubeConfigList[bottom.TypeId].IsDesBlast)
			{
				bottom.InDirectDestroy();
			}
		}

		/// <summary>
		/// The time bombs that went off show it.
		/// </summary>
		public IEnumerator PlayTimeBombSequence()
		{
			List<GenericCube> bombs = new List<GenericCube>();
			foreach (List<GenericBoardTileData> row in boardData.TileList)
			{
				foreach (GenericBoardTileData tile in row)
				{
					GenericCube cube = tile.LayerCubeData != null ? tile.LayerCubeData[1] : null;
					if (cube != null && CubeManager.inst.GetTimeBombCountDown(cube) == 0)
					{
						bombs.Add(cube);
					}
				}
			}
			foreach (GenericCube bomb in bombs)
			{
				CubeManager.inst.SetAnimState(ANIM_STATE.BOMBSHAKE, bomb);
				SFXManager.inst.PlaySpriteFX(SPRITE_FX_TYPE.BOOMTIMEBOMB, bomb.SceneObject.position.x, bomb.SceneObject.position.y);
				AudioManager.inst.PlayBoardSfx(BOARD_SFX.BOMB_EXPLODE, 0f);
				yield return new WaitForSeconds(0.5f);
			}
		}

		#endregion

		#region Hints

		/// <summary>
		/// Looks for a move: a group of three touching fruits of a colour (a colour bomb joins
		/// any), or two touching bombs that combine. hintList gets the tiles of the first found.
		/// </summary>
		private void FindBoardHint()
		{
			hintList = new List<NormalBoardTile>();
			if (boardData == null)
			{
				return;
			}
			bool combine = UserInfoManager.UserInfo.GetLastUnlockedLevel(true) > 3 || (Level != null && Level.id == 3);
			foreach (List<GenericBoardTileData> row in boardData.TileList)
			{
				foreach (GenericBoardTileData item in row)
				{
					NormalBoardTile tile = item as NormalBoardTile;
					if (tile == null || tile.LayerCubeData[1] == null || tile.LayerCubeData[0] != null)
					{
						continue;
					}
					List<NormalBoardTile> group = FindHintHelper(tile);
					if (group != null && group.Count >= 3)
					{
						hintList = group;
						return;
					}
					CubeType type = tile.LayerCubeData[1].Type;
					if (combine && type >= CubeType.NormalCRoller && type <= CubeType.ColorBomb)
					{
						foreach (NormalBoardTile near in Neighbours(tile))
						{
							CubeType nearType = near.LayerCubeData[1] != null ? near.LayerCubeData[1].Type : CubeType.BossTile;
							if (nearType >= CubeType.NormalCRoller && nearType <= CubeType.ColorBomb)
							{
								hintList = new List<NormalBoardTile> { tile, near };
								return;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The group of touching tiles (eight directions) holding the tile's fruit, its bombs
		/// or a colour bomb; null when the tile holds no fruit.
		/// </summary>
		private List<NormalBoardTile> FindHintHelper(NormalBoardTile tile)
		{
			if (tile.LayerCubeData[1] == null)
			{
				return null;
			}
			CubeType colour = CubeManager.ChangeBombTypeToNormal(tile.LayerCubeData[1].Type);
			if (colour > CubeType.CUBETYPE_NORMAL_GEM_6)
			{
				return null;
			}
			List<NormalBoardTile> group = new List<NormalBoardTile> { tile };
			for (int i = 0; i < group.Count; i++)
			{
				foreach (NormalBoardTile near in Neighbours(group[i]))
				{
					if (group.Contains(near) || near.LayerCubeData[1] == null)
					{
						continue;
					}
					CubeType type = near.LayerCubeData[1].Type;
					if (type == CubeType.ColorBomb || (type <= CubeType.TimeRoller && CubeManager.ChangeBombTypeToNormal(type) == colour))
					{
						group.Add(near);
					}
				}
			}
			return group;
		}

		private IEnumerable<NormalBoardTile> Neighbours(GenericBoardTileData tile)
		{
			int x = (int)tile.PositionInBoard.x;
			int y = (int)tile.PositionInBoard.y;
			for (int j = -1; j <= 1; j++)
			{
				for (int i = -1; i <= 1; i++)
				{
					if ((i != 0 || j != 0) && y + j >= 0 && y + j < boardData.TileList.Count && x + i >= 0 && x + i < boardData.TileList[y + j].Count)
					{
						NormalBoardTile near = boardData.TileList[y + j][x + i] as NormalBoardTile;
						if (near != null)
						{
							yield return near;
						}
					}
				}
			}
		}

		private void ResetShowHint()
		{
			BombHint.Hide();
			isAlreadyShowHint = false;
			currentHintCount = 0f;
		}

		#endregion

		#region Objectives and score

		public void SetupScoreMuliplier(float multiplier)
		{
			scoreMultiplier = multiplier;
		}

		/// <summary>
		/// One more of that kind destroyed: counts for the targets of a DestroyCube level.
		/// </summary>
		private void ProcessTargetCube(LevelData.TARGET_TYPE type)
		{
			if (Level == null || Level.objective != LevelData.OBJECTIVE.DestroyCube)
			{
				return;
			}
			for (int i = 0; i < Level.targetType.Count && i < GameTarget.Count; i++)
			{
				if (Level.targetType[i] == type)
				{
					GameTarget[i]++;
				}
			}
		}

		/// <summary>
		/// The chain-link target asking for paths of that length; -1 for none.
		/// </summary>
		private int CheckValidChainLinkObjective(int length)
		{
			if (Level == null || Level.objective != LevelData.OBJECTIVE.ChainLink)
			{
				return -1;
			}
			return Level.chainLinkNumber.IndexOf(length);
		}

		private void UpdateChainLinkObjetive(int length)
		{
			int count;
			chainLinkAnalyticsDictionary.TryGetValue(length, out count);
			chainLinkAnalyticsDictionary[length] = count + 1;
			int index = CheckValidChainLinkObjective(length);
			if (index >= 0 && index < GameTarget.Count)
			{
				GameTarget[index]++;
			}
			StopGlowingObjective();
		}

		private void StopGlowingObjective()
		{
			if (Level == null || Level.objective != LevelData.OBJECTIVE.ChainLink || GUIManager.inst == null)
			{
				return;
			}
			for (int i = 0; i < Level.chainLinkNumber.Count; i++)
			{
				GUIManager.inst.PlayGlowingObjective(i, false);
			}
		}

		#endregion

		#region Constraints and boosters

		public void IncreaseGameConstraint(int amount)
		{
			GameConstraint += amount;
			if (AddMoreContraints != null)
			{
				AddMoreContraints(amount);
			}
		}

		public void setAvailableMove(int moves)
		{
			GameConstraint = moves;
		}

		/// <summary>
		/// After a win, each move left turns a fruit into a line bomb, one per short wait (the
		/// bombs then go off through ExplodeAllExistingBombs); a time level's bonus ends with its
		/// time at 0. True while the moves are being turned.
		/// </summary>
		public bool ProcessMoveCompensation()
		{
			if (isProcessMoveConsation)
			{
				return true;
			}
			if (GameConstraint <= 0f)
			{
				return false;
			}
			if (Level == null || Level.constraint != LevelData.LEVEL_CONSTRAINT.MOVES)
			{
				GameConstraint = 0f;
				return false;
			}
			isProcessMoveConsation = true;
			StartCoroutine(MoveCompensation());
			return true;
		}

		private IEnumerator MoveCompensation()
		{
			while (GameConstraint > 0f)
			{
				NormalBoardTile tile = RandomFruitTile();
				if (tile == null)
				{
					GameConstraint = 0f;
					break;
				}
				GameConstraint--;
				CubeType fruit = tile.LayerCubeData[1].Type;
				string shape = Random.Range(0, 2) == 0 ? "HBomb" : "VBomb";
				CubeManager.inst.SpawnCubeInTile((CubeType)Enum.Parse(typeof(CubeType), fruit + shape), tile);
				SFXManager.inst.PlaySpriteFX(SPRITE_FX_TYPE.BOOMWHITE, tile.TileSceneObject.position.x, tile.TileSceneObject.position.y);
				AudioManager.inst.PlayBoardSfx(BOARD_SFX.COMBINE2, 0f);
				yield return new WaitForSeconds(MAXRESET_CROSSCOUNT);
			}
			GameConstraint = Mathf.Max(0f, GameConstraint);
			isProcessMoveConsation = false;
		}

		private NormalBoardTile RandomFruitTile()
		{
			List<NormalBoardTile> fruits = new List<NormalBoardTile>();
			foreach (List<GenericBoardTileData> row in boardData.TileList)
			{
				foreach (GenericBoardTileData item in row)
				{
					NormalBoardTile tile = item as NormalBoardTile;
					if (tile != null && tile.LayerCubeData[0] == null && tile.LayerCubeData[1] != null && tile.LayerCubeData[1].Type <= CubeType.CUBETYPE_NORMAL_GEM_6)
					{
						fruits.Add(tile);
					}
				}
			}
			return fruits.Count == 0 ? null : fruits[Random.Range(0, fruits.Count)];
		}

		/// <summary>
		/// The pre-game boosters chosen for this level: more moves (or seconds), line bombs or
		/// a colour bomb on the board.
		/// </summary>
		public void StartGameBooster()
		{
			if (Level == null || BoosterManager.inst.PreBoostersLevel != Level.id)
			{
				return;
			}
			bool moves = Level.constraint == LevelData.LEVEL_CONSTRAINT.MOVES;
			foreach (BoosterTypeDef booster in BoosterManager.inst.PreBoosters)
			{
				switch (booster)
				{
				case BoosterTypeDef.FiveMoreMove:
					IncreaseGameConstraint(moves ? 5 : 10);
					break;
				case BoosterTypeDef.MoreConstraintOne:
					IncreaseGameConstraint(moves ? 3 : 15);
					break;
				case BoosterTypeDef.StartWithVHBoom:
					PlaceBomb("HBomb");
					PlaceBomb("VBomb");
					break;
				case BoosterTypeDef.StartWithColorBoom:
					PlaceBomb(null);
					break;
				}
			}
		}

		/// <summary>
		/// Boosters received as gifts for the start of a level: none are defined in this
		/// version's data, so the board starts as it is.
		/// </summary>
		public void StartGiftBooster()
		{
			Debug.Log("BoardManager.StartGiftBooster: no gift booster for level " + (Level != null ? Level.id : 0));
		}

		/// <summary>
		/// A random fruit becomes a bomb of it of that shape, or a colour bomb for null.
		/// </summary>
		private void PlaceBomb(string shape)
		{
			NormalBoardTile tile = RandomFruitTile();
			if (tile == null)
			{
				return;
			}
			CubeType type = shape == null ? CubeType.ColorBomb : (CubeType)Enum.Parse(typeof(CubeType), tile.LayerCubeData[1].Type + shape);
			CubeManager.inst.SpawnCubeInTile(type, tile);
			isUpdateHintLastMove = false;
		}

		/// <summary>
		/// Arms (or disarms) an in-game booster: the next tile the player picks is the one it
		/// works on (two tiles for the switch). Only one is armed at a time.
		/// </summary>
		public void ActiveInGameBooster(BoosterTypeDef type, bool active)
		{
			isDestroyObstacleBooster = false;
			isShuffleBoardBooster = false;
			isSwapingCubeBooster = false;
			isRemoveingCubeBooster = false;
			if (!active)
			{
				swapingCube.Clear();
				SFXManager.inst.ClearSwitchCubeFx();
				return;
			}
			switch (type)
			{
			case BoosterTypeDef.DestroyCastle:
				isDestroyObstacleBooster = true;
				break;
			case BoosterTypeDef.ShuffleGameBoard:
				isShuffleBoardBooster = true;
				break;
			case BoosterTypeDef.SwitchTwoFruits:
			case BoosterTypeDef.SwitchTwoFruitsX3:
				isSwapingCubeBooster = true;
				break;
			case BoosterTypeDef.RemoveOneFruit:
			case BoosterTypeDef.RemoveOneFruitX3:
				isRemoveingCubeBooster = true;
				break;
			}
		}

		/// <summary>
		/// Destroy-obstacle booster paid (or not): the picked tile's cover, or else its obstacle,
		/// goes, and with it every cover or obstacle of that type on the board.
		/// </summary>
		private void ResultDestroyCastle(bool success)
		{
			GenericCube picked = success && PathList.Count > 0 ? PathList[0].LayerCubeData[0] ?? PathList[0].LayerCubeData[1] : null;
			if (picked != null)
			{
				foreach (GenericBoardTileData tile in boardData.TileList.SelectMany(r => r))
				{
					GenericCube target = tile.LayerCubeData == null ? null : tile.LayerCubeData[0] ?? tile.LayerCubeData[1];
					if (target != null && target.Type == picked.Type)
					{
						SFXManager.inst.PlaySpriteFX(SPRITE_FX_TYPE.BOOMWHITE, tile.TileSceneObject.position.x, tile.TileSceneObject.position.y);
						Score += (int)(CubeManager.inst.cubeConfigList[target.TypeId].CombineScore * scoreMultiplier);
						target.Destroy();
					}
				}
			}
			FinishBooster(success);
		}

		private void ResultShuffleGameBoard(bool success)
		{
			FinishBooster(success);
			if (success)
			{
				StartCoroutine(ShuffleCubesInBoard());
			}
		}

		/// <summary>
		/// Switch booster paid (or not): the two picked pieces change places.
		/// </summary>
		private void ResultSwitchTwoFruits(bool success)
		{
			if (success && swapingCube.Count == 2)
			{
				NormalBoardTile tileA = boardData.TileList[(int)swapingCube[0].y][(int)swapingCube[0].x] as NormalBoardTile;
				NormalBoardTile tileB = boardData.TileList[(int)swapingCube[1].y][(int)swapingCube[1].x] as NormalBoardTile;
				if (tileA != null && tileB != null && tileA.LayerCubeData[1] != null && tileB.LayerCubeData[1] != null)
				{
					GenericCube cubeA = tileA.LayerCubeData[1];
					GenericCube cubeB = tileB.LayerCubeData[1];
					tileA.LayerCubeData[1] = cubeB;
					tileB.LayerCubeData[1] = cubeA;
					cubeA.PositionInBoard = tileB.PositionInBoard;
					cubeB.PositionInBoard = tileA.PositionInBoard;
					foreach (GenericCube cube in new[] { cubeA, cubeB })
					{
						if (cube.SceneObject != null)
						{
							AnimationDriver.SetupMovingSprite(cube.SceneObjectTransition, cube.PositionInScene, 0.3f, Mathf.Lerp);
							cubeAnimList.Add(cube);
						}
					}
					AudioManager.inst.PlayBoardSfx(BOARD_SFX.PORTAL_ENGAGE, 0f);
				}
			}
			swapingCube.Clear();
			SFXManager.inst.ClearSwitchCubeFx();
			FinishBooster(success);
		}

		/// <summary>
		/// Remove booster paid (or not): the picked piece goes, scoring, without spending a move.
		/// </summary>
		private void ResultRemoveOneFruit(bool success)
		{
			if (success && PathList.Count > 0)
			{
				GenericBoardTileData tile = PathList[0];
				GenericCube target = tile.LayerCubeData[0] ?? tile.LayerCubeData[1];
				if (target != null)
				{
					if (target.Type <= CubeType.CUBETYPE_NORMAL_GEM_6)
					{
						SFXManager.inst.PlayFruitFX((int)target.Type, tile.TileSceneObject.position.x, tile.TileSceneObject.position.y, true, true);
					}
					Score += (int)(CubeManager.inst.cubeConfigList[target.TypeId].CombineScore * scoreMultiplier);
					if (tile is NormalBoardTile && target == tile.LayerCubeData[1] && CheckIsBombInside((NormalBoardTile)tile))
					{
						TempBombSequencePool = null;
						CheckBombCubeSequence((NormalBoardTile)tile, -1);
						DestroyBombInList(tile.PositionInBoard);
					}
					else
					{
						target.Destroy();
					}
				}
			}
			FinishBooster(success);
		}

		/// <summary>
		/// The booster is done: disarmed, the path dropped, the game going on with the board
		/// playing out what the booster did.
		/// </summary>
		private void FinishBooster(bool success)
		{
			ActiveInGameBooster(BoosterTypeDef.ShuffleGameBoard, false);
			BoosterManager.inst.RemoveAllInGameBooster();
			if (GUIManager.inst != null)
			{
				GUIManager.inst.UnSelectAllBooster();
				GUIManager.inst.UpdateBoosterAmount();
			}
			ResetPathTileList();
			CubeManager.inst.SetAllAnimState(ANIM_STATE.IDLE);
			if (success)
			{
				isUpdateHintLastMove = false;
				isEndingTurn = true;
				CurrentState = BoardState.PlayState;
			}
			if (GameSceeneManager.inst != null)
			{
				GameSceeneManager.inst.Resume();
			}
		}

		#endregion
	}
}
