using System.Collections.Generic;

namespace v1
{
	/// <summary>
	/// The sale packs campaigns offered, newest replacing one of the same PackID. A player who has
	/// paid (a sale pack or gold bought in the store) is offered only the packs shown to paying users;
	/// a pack bought is no longer offered.
	/// </summary>
	public static class SalePackController
	{
		private const string PAID_KEY = "SalePackPlayerHasPaid";
		private const string BOUGHT_KEY = "SalePackBought_";

		private static readonly List<SalePack> packs = new List<SalePack>();

		private static bool listening;

		public static void AddPack(SalePack pack)
		{
			packs.RemoveAll(p => p.PackID == pack.PackID);
			packs.Add(pack);
			if (!listening && MainLoader.Instance != null)
			{
				listening = true;
				MainLoader.Instance.Wallet.Register((balance, added, reason) =>
				{
					if (reason == Wallet.GoldChangeReason.GoldStore && added > 0)
					{
						PersistentStorage.SetString(PAID_KEY, "true");
					}
				});
			}
		}

		public static bool HasPaid
		{
			get { return PersistentStorage.Exists(PAID_KEY); }
		}

		/// <summary>
		/// The packs on offer to this player.
		/// </summary>
		public static List<SalePack> Packs
		{
			get { return packs.FindAll(p => (p.ShowForPayingUsers || !HasPaid) && !PersistentStorage.Exists(BOUGHT_KEY + p.PackID)); }
		}

		public static void OnPackPurchased(SalePack pack)
		{
			PersistentStorage.SetString(PAID_KEY, "true");
			PersistentStorage.SetString(BOUGHT_KEY + pack.PackID, "true");
		}
	}
}
