using System.Collections.Generic;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// The board's visual effects. Nothing is drawn here: each effect is written to the log with
	/// where it plays, and the last ones are kept in Played.
	/// </summary>
	public class SFXManager
	{
		private static SFXManager instance;

		public static SFXManager inst
		{
			get
			{
				if (instance == null)
				{
					instance = new SFXManager();
				}
				return instance;
			}
		}

		/// <summary>
		/// The effects played, oldest first (at most the last 100).
		/// </summary>
		public readonly List<string> Played = new List<string>();

		private readonly List<NormalBoardTile> switchCubeTiles = new List<NormalBoardTile>();

		public void PlayTextFX(TEXT_FX_TYPE type, float x, float y, string text)
		{
			Record("TextFX " + type + " \"" + text + "\"", x, y);
		}

		public void PlayStreakFX(STREAK_FX_TYPE type, float x, float y)
		{
			Record("StreakFX " + type, x, y);
		}

		public void PlayStreakFX(STREAK_FX_TYPE type, float x, float y, float duration)
		{
			Record("StreakFX " + type + " for " + duration + " s", x, y);
		}

		public void PlaySparkEffect(NormalBoardTile from, NormalBoardTile to, CubeType fromType, CubeType toType)
		{
			Record("SparkFX " + fromType + " " + from.PositionInBoard + " -> " + toType + " " + to.PositionInBoard, to.TileSceneObject.position.x, to.TileSceneObject.position.y);
		}

		public void PlaySpriteFX(SPRITE_FX_TYPE type, float x, float y)
		{
			Record("SpriteFX " + type, x, y);
		}

		public void PlayFruitFX(int fruitType, float x, float y, bool splash, bool juice)
		{
			PlayFruitFX(fruitType, x, y, splash, juice, false, 0f);
		}

		public void PlayFruitFX(int fruitType, float x, float y, bool splash, bool juice, bool loop, float z)
		{
			Record("FruitFX " + (CubeType)fruitType, x, y);
		}

		public void PlayIceBreak(ICE_FX_TYPE type, float x, float y)
		{
			Record("IceBreakFX " + type, x, y);
		}

		public void PlayParticleFX(PARTICLE_FX_TYPE type, Vector3 position)
		{
			Record("ParticleFX " + type, position.x, position.y);
		}

		/// <summary>
		/// Marks a tile picked for the switch booster; ClearSwitchCubeFx takes every mark away.
		/// </summary>
		public void PlaySwitchCubeFx(NormalBoardTile tile, bool show)
		{
			if (show && !switchCubeTiles.Contains(tile))
			{
				switchCubeTiles.Add(tile);
			}
			else if (!show)
			{
				switchCubeTiles.Remove(tile);
			}
			Record("SwitchCubeFX " + (show ? "on " : "off ") + tile.PositionInBoard, tile.TileSceneObject.position.x, tile.TileSceneObject.position.y);
		}

		public void ClearSwitchCubeFx()
		{
			if (switchCubeTiles.Count > 0)
			{
				Record("SwitchCubeFX cleared", 0f, 0f);
			}
			switchCubeTiles.Clear();
		}

		private void Record(string fx, float x, float y)
		{
			string line = fx + " at (" + x + ", " + y + ")";
			Played.Add(line);
			if (Played.Count > 100)
			{
				Played.RemoveAt(0);
			}
			Debug.Log("SFX " + line);
		}
	}
}
