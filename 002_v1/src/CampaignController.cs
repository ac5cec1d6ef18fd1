using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using JsonFx.Json;
using UnityEngine;
using v1;

/// <summary>
/// Asks the campaign service (the game's server, POST {ServerAddress}/engage with
/// {"decisionPoint": ...}) for a campaign at a decision point and applies the reply: its
/// "parameters" name the reply's kind in "responseType" (the reply class less "Response", e.g.
/// "SalePack", "WeekendEvent"), and building that reply applies it. A reply with no kind applies
/// nothing; a failed request or a reply that cannot be applied makes an ErrorCampaignResponse.
/// </summary>
public class CampaignController : MonoBehaviour
{
	public const string ENGAGE_PATH = "/engage";

	private static readonly Dictionary<string, Func<Dictionary<string, object>, CampaignResponse>> responseTypes = new Dictionary<string, Func<Dictionary<string, object>, CampaignResponse>>
	{
		{ "SalePack", d => new SalePackResponse(d) },
		{ "GoldPriceChange", d => new GoldPriceChangeResponse(d) },
		{ "GoldStoreReplacement", d => new GoldStoreReplacementResponse(d) },
		{ "SendGift", d => new SendGiftResponse(d) },
		{ "SeasonalEvent", d => new SeasonalEventResponse(d) },
		{ "DailyEvent", d => new DailyEventResponse(d) },
		{ "CollectingContest", d => new CollectingContestResponse(d) },
		{ "WeekendEvent", d => new WeekendEventResponse(d) },
		{ "ShopOfferDiscount", d => new ShopOfferDiscountResponse(d) },
		{ "BoosterGoldOffer", d => new BoosterGoldOfferResponse(d) },
		{ "BoosterIAPOffer", d => new BoosterIAPOfferResponse(d) },
	};

	private static CampaignController instance;

	/// <summary>
	/// The reply applied last (null before any).
	/// </summary>
	public static CampaignResponse LastResponse { get; private set; }

	public static void RequestCampaign(DecisionPoint decisionPoint)
	{
		if (instance == null)
		{
			GameObject go = new GameObject("CampaignController");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<CampaignController>();
		}
		instance.StartCoroutine(instance.Request(decisionPoint));
	}

	private IEnumerator Request(DecisionPoint decisionPoint)
	{
		string body = JsonWriter.Serialize(new Dictionary<string, object> { { "decisionPoint", decisionPoint.ToString() } });
		Dictionary<string, string> headers = new Dictionary<string, string> { { "Content-Type", "application/json" } };
		WWW www = new WWW(GameConfig.inst.ServerAddress.TrimEnd('/') + ENGAGE_PATH, Encoding.UTF8.GetBytes(body), headers);
		yield return www;
		LastResponse = Apply(decisionPoint.ToString(), www.error, www.text);
	}

	/// <summary>
	/// Builds (and so applies) the reply of a request.
	/// </summary>
	public static CampaignResponse Apply(string decisionPoint, string error, string text)
	{
		if (!string.IsNullOrEmpty(error))
		{
			return new ErrorCampaignResponse(decisionPoint, error);
		}
		Dictionary<string, object> reply;
		try
		{
			reply = JsonReader.Deserialize<object>(text) as Dictionary<string, object>;
		}
		catch (Exception)
		{
			reply = null;
		}
		if (reply == null)
		{
			return new ErrorCampaignResponse(decisionPoint, "not a campaign reply: " + text);
		}
		Dictionary<string, object> parameters = reply.ContainsKey("parameters") ? reply["parameters"] as Dictionary<string, object> : null;
		Func<Dictionary<string, object>, CampaignResponse> build;
		if (parameters == null || !parameters.ContainsKey("responseType") || !responseTypes.TryGetValue(Convert.ToString(parameters["responseType"]), out build))
		{
			return new GameParametersResponse(reply);
		}
		try
		{
			return build(reply);
		}
		catch (Exception e)
		{
			return new ErrorCampaignResponse(decisionPoint, e.Message);
		}
	}
}
