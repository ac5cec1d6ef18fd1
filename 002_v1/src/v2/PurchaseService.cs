using System;
using Billing;
using UnityEngine;
using v1;

namespace v2
{
	/// <summary>
	/// In-app purchases of gold packs through the app store's billing (stubs/Billing here, which
	/// answers every purchase unpaid). A paid purchase of a product of the local catalogue gives
	/// its gold: the service credits the wallet itself when the options ask for automatic
	/// provision, otherwise the caller does (GoldStoreManager).
	/// </summary>
	public class PurchaseService
	{
		public enum PurchaseChannel
		{
			GoldStore
		}

		public enum PurchaseStatus
		{
			Succcess,
			Failure,
			Cancelled,
			NetworkError
		}

		public class PurchaseOptions
		{
			/// <summary>
			/// True: the service gives the pack's gold on success.
			/// </summary>
			public bool automaticProvision;

			public PurchaseChannel channel;
		}

		/// <summary>
		/// The product a purchase was for, with the store's receipt.
		/// </summary>
		public class PurchaseData
		{
			public string sku;

			public string receipt;
		}

		public class PurchaseCallbackData
		{
			public PurchaseStatus status;

			public PurchaseData pdata;
		}

		private static PurchaseService instance;

		public static PurchaseService Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PurchaseService();
				}
				return instance;
			}
		}

		private readonly Purchaser purchaser = new Purchaser();

		/// <summary>
		/// True when purchases go to a store where no money moves (the sandbox).
		/// </summary>
		public static bool IsDebugPurchase()
		{
			return BillingStore.IsSandbox;
		}

		public Purchaser GetPurchaser()
		{
			return purchaser;
		}

		public void PurchaseItem(string productId, PurchaseOptions options, Action<PurchaseCallbackData> callback)
		{
			if (!purchaser.LocalProductDictionary.ContainsKey(productId))
			{
				Debug.LogError("PurchaseService.PurchaseItem: unknown product " + productId);
				callback(new PurchaseCallbackData { status = PurchaseStatus.Failure, pdata = new PurchaseData { sku = productId } });
				return;
			}
			Debug.Log("PurchaseService.PurchaseItem " + productId + " (" + options.channel + ")");
			BillingStore.Purchase(productId, (payment) =>
			{
				PurchaseCallbackData data = ToCallbackData(payment);
				if (data.status == PurchaseStatus.Succcess && options.automaticProvision)
				{
					MainLoader.Instance.Wallet.AddGold(purchaser.LocalProductDictionary[productId].Quantity, Wallet.GoldChangeReason.GoldStore);
				}
				callback(data);
			});
		}

		/// <summary>
		/// Purchases paid but not given (an interrupted purchase) go to the gold store manager,
		/// OnPendingPurchaseSucceeded.
		/// </summary>
		public void SetPendingPurchaseCallback()
		{
			purchaser.SetPendingPurchaseCallback((data) =>
			{
				if (GoldStoreManager.Instance != null)
				{
					GoldStoreManager.Instance.OnPendingPurchaseSucceeded(data);
				}
			});
		}

		internal static PurchaseCallbackData ToCallbackData(Payment payment)
		{
			PurchaseStatus status;
			switch (payment.Result)
			{
				case PaymentResult.Paid:
					status = PurchaseStatus.Succcess;
					break;
				case PaymentResult.Cancelled:
					status = PurchaseStatus.Cancelled;
					break;
				default:
					status = PurchaseStatus.Failure;
					break;
			}
			return new PurchaseCallbackData { status = status, pdata = new PurchaseData { sku = payment.Sku, receipt = payment.Receipt } };
		}
	}
}
