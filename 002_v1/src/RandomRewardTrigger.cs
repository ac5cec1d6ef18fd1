/*
 * Three ways a random reward can be triggered: free, for gold, or by ads.
 */
using UnityEngine;

public enum RandomRewardTrigger { FREE, GOLD, ADS }
