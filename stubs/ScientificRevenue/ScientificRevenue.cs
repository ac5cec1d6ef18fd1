// Stands in for the Scientific Revenue paywall SDK for Unity (ScientificRevenue, SRLogger,
// Scientificrevenue.ScientificRevenuePurchase), written for this project: each call is written to
// the log with its arguments, and queries answer from what earlier calls recorded (the session
// started, the purchases begun and finished) over the stand-in's own small payment wall.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Scientificrevenue;
using UnityEngine;

public class ScientificRevenue
{
	private static ScientificRevenue instance;

	public static ScientificRevenue Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ScientificRevenue();
			}
			return instance;
		}
	}

	/// <summary>
	/// The stand-in's own payment wall: one offer ("gold") whose slots sell gold packs.
	/// </summary>
	public readonly List<ScientificRevenuePurchase.PaymentWallAd> Ads = new List<ScientificRevenuePurchase.PaymentWallAd>
	{
		new ScientificRevenuePurchase.PaymentWallAd
		{
			key = "gold", packageId = "gold-wall", kind = "PAYMENT_WALL", heading = "Gold", shortTitle = "Gold",
			longTitle = "Get more gold", currencyTitle = "GOLD", callToAction = "Buy", extra = string.Empty, urgency = "NONE"
		}
	};

	public readonly Dictionary<string, ScientificRevenuePurchase.PaymentWallSlot[]> Slots = new Dictionary<string, ScientificRevenuePurchase.PaymentWallSlot[]>
	{
		{
			"gold", new[]
			{
				Slot(0, "gold.small", "100 Gold", 100, "0.99"),
				Slot(1, "gold.medium", "550 Gold", 550, "4.99"),
				Slot(2, "gold.large", "1200 Gold", 1200, "9.99"),
			}
		}
	};

	public bool DebugMode { get; private set; }

	/// <summary>
	/// The user of the session started last (null before any).
	/// </summary>
	public string User { get; private set; }

	public string Options { get; private set; }

	/// <summary>
	/// The purchases begun (sku) and not yet reported paid, and those reported paid.
	/// </summary>
	public readonly List<string> PurchasesStarted = new List<string>();

	public readonly List<ScientificRevenuePurchase> Purchases = new List<ScientificRevenuePurchase>();

	private static ScientificRevenuePurchase.PaymentWallSlot Slot(int position, string sku, string title, int amount, string price)
	{
		return new ScientificRevenuePurchase.PaymentWallSlot
		{
			position = position, isDefault = position == 0, title = title, subTitle = string.Empty, adjustment = string.Empty,
			badge = string.Empty, extra = string.Empty, price = price, originalPrice = price, sku = sku, amount = amount,
			totalAmount = amount, adjustmentAmount = 0, adjustmentExtra = string.Empty, referenceCode = "ref-" + sku
		};
	}

	private static void Log(string call, params object[] args)
	{
		Debug.Log("ScientificRevenue." + call + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")");
	}

	public void setDebugMode(bool debug)
	{
		Log("setDebugMode", debug);
		DebugMode = debug;
	}

	/// <summary>
	/// The session options as the SDK passes them to startSession (JSON text).
	/// </summary>
	public string sessionOptions(bool isTestUser, string locale, bool paymentWallEnabled)
	{
		Log("sessionOptions", isTestUser, locale, paymentWallEnabled);
		return JsonConvert.SerializeObject(new Dictionary<string, object>
		{
			{ "testUser", isTestUser }, { "locale", locale }, { "paymentWall", paymentWallEnabled }
		});
	}

	public void startSession(string user, string options)
	{
		Log("startSession", user, options);
		User = user;
		Options = options;
		PurchasesStarted.Clear();
	}

	/// <summary>
	/// The offers of the wall by key; none before a session is started.
	/// </summary>
	public Hashtable getCurrentAds()
	{
		Log("getCurrentAds");
		Hashtable ads = new Hashtable();
		if (User != null)
		{
			foreach (ScientificRevenuePurchase.PaymentWallAd ad in Ads)
			{
				ads[ad.key] = ad;
			}
		}
		return ads;
	}

	public ScientificRevenuePurchase.PaymentWallSlot[] getPaymentWallSlots(string adKey)
	{
		Log("getPaymentWallSlots", adKey);
		ScientificRevenuePurchase.PaymentWallSlot[] slots;
		if (User == null || adKey == null || !Slots.TryGetValue(adKey, out slots))
		{
			return new ScientificRevenuePurchase.PaymentWallSlot[0];
		}
		return slots;
	}

	/// <summary>
	/// Records the purchase begun and answers the wall signed for it.
	/// </summary>
	public ScientificRevenuePurchase.SignedPaymentWall notifyPurchaseStart(string currency, string sku)
	{
		Log("notifyPurchaseStart", currency, sku);
		PurchasesStarted.Add(sku);
		string json = JsonConvert.SerializeObject(new Dictionary<string, object>
		{
			{ "user", User }, { "currency", currency }, { "sku", sku }
		});
		return new ScientificRevenuePurchase.SignedPaymentWall { signedJson = json, signature = Sign(json) };
	}

	/// <summary>
	/// Records the purchase paid (it is no longer pending).
	/// </summary>
	public void notifyPurchaseSuccess(string sku, string currency, string price, string receipt, string signature)
	{
		Log("notifyPurchaseSuccess", sku, currency, price, receipt, signature);
		PurchasesStarted.Remove(sku);
		Purchases.Add(new ScientificRevenuePurchase { user = User, sku = sku, currency = currency, price = price, receipt = receipt, signature = signature });
	}

	private static string Sign(string text)
	{
		using (SHA256 sha = SHA256.Create())
		{
			return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(text)));
		}
	}
}

public static class SRLogger
{
	public static void debug(string message)
	{
		Debug.Log("SRLogger: " + message);
	}
}

namespace Scientificrevenue
{
	/// <summary>
	/// A purchase reported paid, with the types of the payment wall.
	/// </summary>
	public class ScientificRevenuePurchase
	{
		public string user;
		public string sku;
		public string currency;
		public string price;
		public string receipt;
		public string signature;

		public class PaymentWallAd
		{
			public string key;
			public string packageId;
			public string kind;
			public string heading;
			public string shortTitle;
			public string longTitle;
			public string currencyTitle;
			public string callToAction;
			public string extra;
			public string urgency;
		}

		public class PaymentWallSlot
		{
			public int position;
			public bool isDefault;
			public string title;
			public string subTitle;
			public string adjustment;
			public string badge;
			public string extra;
			public string price;
			public string originalPrice;
			public string sku;
			public int amount;
			public int totalAmount;
			public int adjustmentAmount;
			public string adjustmentExtra;
			public string referenceCode;
		}

		public class SignedPaymentWall
		{
			public string signedJson;
			public string signature;
		}
	}
}
