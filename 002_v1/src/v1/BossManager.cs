using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// The boss of a DefeatBoss level: the BossTile cubes of the board are its body; every hit
	/// on it counts towards the level's first target.
	/// </summary>
	public static class BossManager
	{
		private static readonly List<GenericBoardTileData> bossTiles = new List<GenericBoardTileData>();

		public static void SetBossTiles(List<GenericBoardTileData> tiles)
		{
			bossTiles.Clear();
			bossTiles.AddRange(tiles);
		}

		/// <summary>
		/// The middle of the boss's tiles, in board scene units.
		/// </summary>
		public static Vector3 GetBossPosition()
		{
			if (bossTiles.Count == 0)
			{
				return Vector3.zero;
			}
			Vector3 sum = Vector3.zero;
			foreach (GenericBoardTileData tile in bossTiles)
			{
				sum += tile.PositionInScene;
			}
			Vector3 middle = sum / bossTiles.Count;
			return new Vector3(middle.x, middle.y, 20f);
		}

		/// <summary>
		/// True when the tile is part of the boss and the list already holds a part of it, so
		/// that one blast hits the boss once.
		/// </summary>
		public static bool CheckIsContainBossTile(List<GenericBoardTileData> list, GenericBoardTileData tile)
		{
			if (!IsBossTile(tile))
			{
				return false;
			}
			foreach (GenericBoardTileData item in list)
			{
				if (IsBossTile(item))
				{
					return true;
				}
			}
			return false;
		}

		public static bool IsBossTile(GenericBoardTileData tile)
		{
			return tile != null && tile.LayerCubeData != null && tile.LayerCubeData[1] != null && tile.LayerCubeData[1].Type == CubeType.BossTile;
		}

		public static void PlayIntro()
		{
			AudioManager.inst.PlayEnvironmentSound("boss_intro");
			Debug.Log("BossManager: intro");
		}

		public static IEnumerator PlayBossWin()
		{
			Debug.Log("BossManager: the boss wins");
			AudioManager.inst.PlayEnvironmentSound("boss_win");
			yield return new WaitForSeconds(1f);
		}

		/// <summary>
		/// The boss falls, then the level's win goes on.
		/// </summary>
		public static IEnumerator PlayBossDefeat(Action onDone)
		{
			Debug.Log("BossManager: the boss is defeated");
			AudioManager.inst.PlayEnvironmentSound("boss_defeat");
			yield return new WaitForSeconds(1f);
			if (onDone != null)
			{
				onDone();
			}
		}
	}
}
