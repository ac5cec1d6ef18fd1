/*
 * Declares four int-backed scope values, numbered 0 through 3 in order.
 */
using UnityEngine;

public enum LeaderboardScope : int
{
	GlobalAllTime = 0,
	GlobalWeek,
	GlobalDay,
	FriendsAllTime,
}
