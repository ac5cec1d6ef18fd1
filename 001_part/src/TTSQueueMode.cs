/*
 * Declares two queue modes: Flush is 0 and Add is implicitly 1.
 */
using UnityEngine;

public enum TTSQueueMode
{
	Flush = 0,
	Add,
}
