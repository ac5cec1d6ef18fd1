// Stands in for the ZendaTor player-profile SDK (namespace ZendaTorUtil), written for this
// project: each call is written to the log with its arguments, and queries answer from what
// earlier calls recorded (balances, health, tags).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZendaTorUtil
{
	public class ZendaTor
	{
		private static ZendaTor instance;

		public static ZendaTor Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new ZendaTor();
				}
				return instance;
			}
		}

		public readonly ZendaTorCharacterProfile CharacterProfile = new ZendaTorCharacterProfile();

		public readonly ZendaTorUserProfile UserProfile = new ZendaTorUserProfile();

		private readonly Dictionary<string, long> balances = new Dictionary<string, long>();

		internal static void Log(string call, params object[] args)
		{
			Debug.Log("ZendaTor." + call + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")");
		}

		/// <summary>
		/// The balance of a currency: the increases less the decreases notified.
		/// </summary>
		public long GetBalance(string currency)
		{
			long balance;
			return balances.TryGetValue(currency, out balance) ? balance : 0;
		}

		public void notifyBalanceIncrease(string currency, long amount, ZendaTorWallet.WalletIncreaseReason reason)
		{
			Log("notifyBalanceIncrease", currency, amount, reason);
			balances[currency] = GetBalance(currency) + amount;
		}

		public void notifyBalanceDecrease(string currency, long amount, ZendaTorWallet.WalletDecreaseReason reason)
		{
			Log("notifyBalanceDecrease", currency, amount, reason);
			balances[currency] = GetBalance(currency) - amount;
		}
	}

	public class ZendaTorWallet
	{
		public enum WalletIncreaseReason
		{
			PURCHASE,
			REWARD,
			GIFT
		}

		public enum WalletDecreaseReason
		{
			PURCHASE,
			SPEND,
			EXPIRE
		}
	}

	public class ZendaTorCharacterProfile
	{
		private int health;

		/// <summary>
		/// Returns the new health.
		/// </summary>
		public int increaseUserHealth(int amount)
		{
			ZendaTor.Log("CharacterProfile.increaseUserHealth", amount);
			health += amount;
			return health;
		}

		public int decreaseUserHealth(int amount)
		{
			ZendaTor.Log("CharacterProfile.decreaseUserHealth", amount);
			health -= amount;
			return health;
		}
	}

	public class ZendaTorUserProfile
	{
		private readonly List<string> tags = new List<string>();

		public void addUserTag(string tag)
		{
			ZendaTor.Log("UserProfile.addUserTag", tag);
			if (!tags.Contains(tag))
			{
				tags.Add(tag);
			}
		}

		public void removeUserTag(string tag)
		{
			ZendaTor.Log("UserProfile.removeUserTag", tag);
			tags.Remove(tag);
		}

		public string[] getUserTags()
		{
			ZendaTor.Log("UserProfile.getUserTags");
			return tags.ToArray();
		}
	}
}
