using System;
using System.Collections.Generic;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// The player's gold. The balance is kept in UserInfoManager.UserInfo.gold and saved with it
	/// on every change; listeners hear (new balance, amount added — negative when spent, reason).
	/// Reached through MainLoader.Instance.Wallet.
	/// </summary>
	public class Wallet
	{
		public enum GoldChangeReason
		{
			DefaultSpend,
			SwrveOffer,
			GoldStore,
			SROffer,
			Reward
		}

		private readonly List<Action<int, int, GoldChangeReason>> listeners = new List<Action<int, int, GoldChangeReason>>();

		private int Balance
		{
			get
			{
				return UserInfoManager.UserInfo.gold;
			}
		}

		public void Register(Action<int, int, GoldChangeReason> listener)
		{
			if (!listeners.Contains(listener))
			{
				listeners.Add(listener);
			}
		}

		public void Unregister(Action<int, int, GoldChangeReason> listener)
		{
			listeners.Remove(listener);
		}

		public void AddGold(int amount, GoldChangeReason reason)
		{
			if (amount <= 0)
			{
				return;
			}
			UserInfoManager.UserInfo.gold += amount;
			UserInfoManager.Save();
			Debug.Log("Wallet.AddGold " + amount + " (" + reason + "), balance " + Balance);
			Notify(amount, reason);
		}

		/// <summary>
		/// Takes the gold for an item; false, and nothing taken, when the balance is short.
		/// </summary>
		public bool SpendGold(int amount, string item, GoldChangeReason reason)
		{
			if (amount < 0 || amount > Balance)
			{
				Debug.LogWarning("Wallet.SpendGold " + amount + " for " + item + " refused, balance " + Balance);
				return false;
			}
			UserInfoManager.UserInfo.gold -= amount;
			UserInfoManager.Save();
			Debug.Log("Wallet.SpendGold " + amount + " for " + item + " (" + reason + "), balance " + Balance);
			Notify(-amount, reason);
			return true;
		}

		private void Notify(int added, GoldChangeReason reason)
		{
			foreach (Action<int, int, GoldChangeReason> listener in listeners.ToArray())
			{
				listener(Balance, added, reason);
			}
		}
	}
}
