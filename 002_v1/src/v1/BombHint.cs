using System.Collections.Generic;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// The hint the board shows after a while without a move: the cubes of a possible path
	/// play their "hint" animation until Hide.
	/// </summary>
	public class BombHint
	{
		private readonly List<GenericCube> shown = new List<GenericCube>();

		public bool IsShowing
		{
			get { return shown.Count > 0; }
		}

		public void Show(List<NormalBoardTile> tiles)
		{
			Hide();
			foreach (NormalBoardTile tile in tiles)
			{
				GenericCube cube = tile.LayerCubeData[1];
				if (cube == null || cube.SceneObject == null)
				{
					continue;
				}
				Animation animation = cube.SceneObjectSprite.GetComponent<Animation>();
				if (animation != null)
				{
					animation.Play("hint");
				}
				shown.Add(cube);
			}
		}

		public void Hide()
		{
			foreach (GenericCube cube in shown)
			{
				if (cube.SceneObject == null)
				{
					continue;
				}
				Animation animation = cube.SceneObjectSprite.GetComponent<Animation>();
				if (animation != null)
				{
					animation.Play("idle");
				}
			}
			shown.Clear();
		}
	}
}
