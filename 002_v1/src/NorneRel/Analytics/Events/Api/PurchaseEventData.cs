/*
 * Plain data holder for one purchase: the store, product, price in a local currency, granted
 * reward and any extra string-keyed values.
 */
using System.Collections.Generic;

namespace NorneRel.Analytics.Events.Api {
	public class PurchaseEventData {
		public enum StoreType {
			APPLE,
			GOOGLE,
			AMAZON,
			MICROSOFT,
			FACEBOOK,
			OTHER,
		}

		public StoreType storeType;
		public string productId;
		public string localCurrencyType;
		public double localCurrencyPrice;
		public string rewardType;
		public int rewardAmount;
		public Dictionary<string, object> extraData;
	}
}
