using System.Collections.Generic;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// The portal pairs of the board: a column whose top is a portal exit is fed by the entry of
	/// the same pair.
	/// </summary>
	public static class PortalManager
	{
		private static readonly Dictionary<int, Vector2> portalIn = new Dictionary<int, Vector2>();
		private static readonly Dictionary<int, Vector2> portalOut = new Dictionary<int, Vector2>();

		public static void Clear()
		{
			portalIn.Clear();
			portalOut.Clear();
		}

		public static void AddPortal(GenericPortal portal, Vector2 position)
		{
			if (portal is PortalIn)
			{
				portalIn[portal.PortalPairId] = position;
			}
			else
			{
				portalOut[portal.PortalPairId] = position;
			}
		}

		/// <summary>
		/// The pair whose exit is in that column; -1 for none.
		/// </summary>
		public static int GetPortalIdAtColumn(int column)
		{
			foreach (KeyValuePair<int, Vector2> pair in portalOut)
			{
				if ((int)pair.Value.x == column)
				{
					return pair.Key;
				}
			}
			return -1;
		}

		/// <summary>
		/// Board position of the pair's entry; null when it has none.
		/// </summary>
		public static Vector2? GetPortalInPosition(int pairId)
		{
			Vector2 position;
			if (portalIn.TryGetValue(pairId, out position))
			{
				return position;
			}
			return null;
		}

		public static Vector2? GetPortalOutPosition(int pairId)
		{
			Vector2 position;
			if (portalOut.TryGetValue(pairId, out position))
			{
				return position;
			}
			return null;
		}
	}
}
