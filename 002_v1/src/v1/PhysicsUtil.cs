using UnityEngine;

namespace v1
{
	/// <summary>
	/// Falling of pieces on the board.
	/// </summary>
	public static class PhysicsUtil
	{
		/// <summary>
		/// Board units per second squared.
		/// </summary>
		public const float GRAVITY = 6000f;

		/// <summary>
		/// Seconds a piece takes to fall the distance from rest (d = g t² / 2); at least one
		/// frame's worth for any move.
		/// </summary>
		public static float GetTimeFromDistance(float distance)
		{
			return Mathf.Max(0.05f, Mathf.Sqrt(2f * Mathf.Abs(distance) / GRAVITY));
		}
	}
}
