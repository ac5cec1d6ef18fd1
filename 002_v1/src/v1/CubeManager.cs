using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// The cube types' settings (StreamingAssets/CubeConfig.xml) and the cubes on the board:
	/// spawning their scene objects from the "CubePool" pool (prefab Resources "Cubes/<type>"),
	/// their animation states and the time bombs' countdowns.
	/// </summary>
	public class CubeManager
	{
		/// <summary>
		/// The file's root: one CubeConfig per CubeType, in CubeType order.
		/// </summary>
		[XmlRoot("CubeConfigList")]
		public class CubeConfigTable
		{
			[XmlElement("CubeConfig")]
			public List<CubeConfig> Configs = new List<CubeConfig>();
		}

		public const string CONFIG_FILE = "CubeConfig.xml";

		/// <summary>
		/// Moves a time bomb starts with, unless the board says otherwise.
		/// </summary>
		public int TimeBombStartCount = 10;

		private static CubeManager instance;

		public static CubeManager inst
		{
			get
			{
				if (instance == null)
				{
					instance = new CubeManager();
				}
				return instance;
			}
		}

		/// <summary>
		/// Indexed by (int)CubeType.
		/// </summary>
		public List<CubeConfig> cubeConfigList { get; private set; }

		private readonly List<GenericCube> cubes = new List<GenericCube>();
		private readonly Dictionary<GenericCube, int> timeBombCountDown = new Dictionary<GenericCube, int>();
		private readonly Dictionary<CubeType, Transform> prefabs = new Dictionary<CubeType, Transform>();

		private CubeManager()
		{
			cubeConfigList = new List<CubeConfig>();
			CubeConfigTable table = null;
			string xml = XML.LoadAppBundleXML(CONFIG_FILE);
			if (!string.IsNullOrEmpty(xml))
			{
				table = XML.DeserializeObject<CubeConfigTable>(xml);
			}
			if (table == null)
			{
				Debug.LogError("CubeManager: StreamingAssets/" + CONFIG_FILE + " is missing");
				table = new CubeConfigTable();
			}
			// Entries are placed by their type name, so the file's order does not matter; a type
			// the file leaves out gets a config that no blast or path touches.
			foreach (CubeType type in Enum.GetValues(typeof(CubeType)))
			{
				CubeConfig config = table.Configs.Find(c => c.Type == type.ToString());
				if (config == null)
				{
					config = new CubeConfig();
					config.Type = type.ToString();
				}
				while (cubeConfigList.Count <= (int)type)
				{
					cubeConfigList.Add(null);
				}
				cubeConfigList[(int)type] = config;
			}
		}

		/// <summary>
		/// Drops the cubes of the board that was left; the configs stay.
		/// </summary>
		public void Clear()
		{
			cubes.Clear();
			timeBombCountDown.Clear();
		}

		/// <summary>
		/// A new cube of that type at that board position, with its scene object spawned there
		/// (bombs under "4_Bombs", the rest under "3_Cubes").
		/// </summary>
		public GenericCube SpawnCube(CubeType type, Vector2 position)
		{
			GenericCube cube = new GenericCube();
			cube.Type = type;
			cube.PositionInBoard = position;

			SpawnPool pool = PoolManager.Pools["CubePool"];
			Transform parent = FindParent(IsBomb(type) ? "4_Bombs" : "3_Cubes");
			Transform sceneObject = pool.Spawn(GetPrefab(type), cube.PositionInScene, Quaternion.identity);
			if (parent != null)
			{
				sceneObject.parent = parent;
			}
			sceneObject.localScale = Vector3.one;
			sceneObject.localPosition = cube.PositionInScene;
			sceneObject.localEulerAngles = Vector3.zero;
			sceneObject.name = type.ToString();
			cube.SceneObject = sceneObject;
			if (sceneObject.GetComponent<Transition>() == null)
			{
				sceneObject.gameObject.AddComponent<Transition>();
			}
			// A pooled cube may come back with the move it had when it was blasted mid-fall.
			cube.SceneObjectTransition.ClearAllNode();
			if (sceneObject.GetComponent<CubeAnim>() == null)
			{
				sceneObject.gameObject.AddComponent<CubeAnim>();
			}
			tk2dAnimatedSprite sprite = cube.SceneObjectSprite.GetComponent<tk2dAnimatedSprite>();
			if (sprite != null)
			{
				sprite.Play(type.ToString());
			}
			cubes.Add(cube);

			if (type >= CubeType.CUBETYPE_SIMPLE_BOMB1 && type <= CubeType.CUBETYPE_SIMPLE_BOMB2)
			{
				timeBombCountDown[cube] = TimeBombStartCount;
				ShowCountDown(cube);
			}
			return cube;
		}

		/// <summary>
		/// Spawns a cube of that type into the tile, in the layer its config names, and returns
		/// the tile. A cube already in that layer is despawned first.
		/// </summary>
		public GenericBoardTileData SpawnCubeInTile(CubeType type, NormalBoardTile tile)
		{
			int layer = (int)(TileLayer)Enum.Parse(typeof(TileLayer), cubeConfigList[(int)type].TileLayer);
			if (tile.LayerCubeData[layer] != null)
			{
				DeSpawnCube(tile.LayerCubeData[layer]);
			}
			GenericCube cube = SpawnCube(type, tile.PositionInBoard);
			tile.LayerCubeData[layer] = cube;
			return tile;
		}

		/// <summary>
		/// Puts the cube's scene object back in its pool; the cube stays as data until its
		/// slot is cleared.
		/// </summary>
		public void DeSpawnCube(GenericCube cube)
		{
			if (cube == null)
			{
				return;
			}
			if (cube.SceneObject != null)
			{
				PoolManager.Pools["CubePool"].Despawn(cube.SceneObject);
			}
			cube.SceneObject = null;
			cubes.Remove(cube);
			timeBombCountDown.Remove(cube);
		}

		public void SetAnimState(ANIM_STATE state, GenericCube cube)
		{
			if (cube == null || cube.SceneObject == null)
			{
				return;
			}
			cube.CubeAnimation.SetState(state);
		}

		public void SetAllAnimState(ANIM_STATE state)
		{
			foreach (GenericCube cube in cubes.ToArray())
			{
				// Time bombs about to go off keep shaking.
				if (state == ANIM_STATE.IDLE && GetTimeBombCountDown(cube) != -1 && GetTimeBombCountDown(cube) <= 3)
				{
					SetAnimState(ANIM_STATE.BOMBSHAKE, cube);
					continue;
				}
				SetAnimState(state, cube);
			}
		}

		/// <summary>
		/// Moves left on a time bomb; -1 for any other cube.
		/// </summary>
		public int GetTimeBombCountDown(GenericCube cube)
		{
			int count;
			if (cube != null && timeBombCountDown.TryGetValue(cube, out count))
			{
				return count;
			}
			return -1;
		}

		/// <summary>
		/// Adds the value to every time bomb's countdown (-1 after a move, more when the player
		/// buys time).
		/// </summary>
		public void UpdateTimeBomb(int value)
		{
			foreach (GenericCube cube in new List<GenericCube>(timeBombCountDown.Keys))
			{
				timeBombCountDown[cube] = Math.Max(0, timeBombCountDown[cube] + value);
				ShowCountDown(cube);
				if (timeBombCountDown[cube] <= 3)
				{
					SetAnimState(ANIM_STATE.BOMBSHAKE, cube);
				}
			}
		}

		/// <summary>
		/// True when a time bomb on the board has counted down to zero: the level is lost.
		/// </summary>
		public bool CheckBombGameEnd()
		{
			foreach (KeyValuePair<GenericCube, int> pair in timeBombCountDown)
			{
				if (pair.Value <= 0 && pair.Key.SceneObject != null)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A bomb of a fruit (time, H, V, surround) gives that fruit; any other type is itself.
		/// </summary>
		public static CubeType ChangeBombTypeToNormal(CubeType type)
		{
			if (type >= CubeType.CUBETYPE_SIMPLE_BOMB1 && type <= CubeType.TimeRoller)
			{
				return (CubeType)((int)type % 7);
			}
			return type;
		}

		/// <summary>
		/// True when both types are fruits or fruit bombs of the same fruit.
		/// </summary>
		public static bool CheckBombSameType(CubeType type1, CubeType type2)
		{
			if (type1 > CubeType.TimeRoller || type2 > CubeType.TimeRoller)
			{
				return false;
			}
			return ChangeBombTypeToNormal(type1) == ChangeBombTypeToNormal(type2);
		}

		/// <summary>
		/// What the remove booster may take: any cube a blast destroys, but the boss.
		/// </summary>
		public static bool IsSlashableCube(CubeType type)
		{
			return type != CubeType.BossTile && inst.cubeConfigList[(int)type].IsDesBlast;
		}

		private static bool IsBomb(CubeType type)
		{
			return type >= CubeType.CUBETYPE_SIMPLE_BOMB1 && type <= CubeType.ColorBomb;
		}

		private Transform GetPrefab(CubeType type)
		{
			Transform prefab;
			if (!prefabs.TryGetValue(type, out prefab) || prefab == null)
			{
				prefab = (Transform)Resources.Load("Cubes/" + type, typeof(Transform));
				prefabs[type] = prefab;
			}
			return prefab;
		}

		private static Transform FindParent(string name)
		{
			GameObject go = GameObject.Find(name);
			return go != null ? go.transform : null;
		}

		private void ShowCountDown(GenericCube cube)
		{
			if (cube.SceneObject == null)
			{
				return;
			}
			tk2dTextMesh text = cube.SceneObject.Find("Count").GetComponent<tk2dTextMesh>();
			if (text != null)
			{
				text.text = timeBombCountDown[cube].ToString();
				text.Commit();
			}
		}
	}
}
