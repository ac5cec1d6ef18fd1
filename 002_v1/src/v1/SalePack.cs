using System;
using System.Collections.Generic;
using UnityEngine;
using v2;

namespace v1
{
	/// <summary>
	/// A sale pack a campaign offers: an in-app product that gives its rewards and unlimited-heart
	/// time (seconds) when bought, with the limits of its automatic popup and its icon.
	/// </summary>
	public class SalePack
	{
		public string PackID { get; private set; }
		public string ProductID { get; private set; }
		public List<Reward> Rewards { get; private set; }
		public int UnlimitedHeartDuration { get; private set; }
		public bool ShowForPayingUsers { get; private set; }

		public int AutomaticPopupDaysCooldown { get; set; }
		public int AutomaticPopupMaximumTimesShown { get; set; }

		public Texture2D IconImage { get; private set; }

		/// <summary>
		/// Raised when the icon of IconImageURL has been downloaded.
		/// </summary>
		public event Action<Texture2D> OnImageDownloaded;

		private string iconImageURL;

		public SalePack(string packID, string productID, List<Reward> rewards, int unlimitedHeartDuration, bool showForPayingUsers)
		{
			PackID = packID;
			ProductID = productID;
			Rewards = rewards;
			UnlimitedHeartDuration = unlimitedHeartDuration;
			ShowForPayingUsers = showForPayingUsers;
			AutomaticPopupDaysCooldown = 1;
			AutomaticPopupMaximumTimesShown = 1;
		}

		/// <summary>
		/// Setting it downloads the icon.
		/// </summary>
		public string IconImageURL
		{
			get { return iconImageURL; }
			set
			{
				iconImageURL = value;
				if (!string.IsNullOrEmpty(value))
				{
					ImageDownloader.Download(value, (texture) =>
					{
						IconImage = texture;
						if (OnImageDownloaded != null)
						{
							OnImageDownloaded(texture);
						}
					});
				}
			}
		}

		/// <summary>
		/// Buys the product; once paid, gives the rewards and the unlimited-heart time, then calls
		/// back with the purchase's status.
		/// </summary>
		public void PurchasePack(JCCustomEvents.DisplayType displayType, Action<PurchaseService.PurchaseStatus> callback)
		{
			Debug.Log("SalePack.PurchasePack " + PackID + " (" + ProductID + ", " + displayType + ")");
			PurchaseService.PurchaseOptions options = new PurchaseService.PurchaseOptions
			{
				automaticProvision = false,
				channel = PurchaseService.PurchaseChannel.GoldStore
			};
			PurchaseService.Instance.PurchaseItem(ProductID, options, (data) =>
			{
				if (data.status == PurchaseService.PurchaseStatus.Succcess)
				{
					List<Reward> given = new List<Reward>();
					if (Rewards != null)
					{
						given.AddRange(Rewards);
					}
					if (UnlimitedHeartDuration > 0)
					{
						given.Add(new Reward { RewardType = RewardType.unlimitedHeart, Value = UnlimitedHeartDuration, ActionType = ActionType.SALE_PACK });
					}
					RewardManager.inst.GiveRewards(given);
					SalePackController.OnPackPurchased(this);
				}
				if (callback != null)
				{
					callback(data.status);
				}
			});
		}
	}
}
