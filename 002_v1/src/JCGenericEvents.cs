using UnityEngine;
using v1;

/// <summary>
/// The game's analytics events; each call is written to the log. The custom events are in
/// CustEvents. Keeps the player's current level and the retries of the furthest level.
/// </summary>
public class JCGenericEvents
{
	private const string FURTHEST_LEVEL_RETRY_KEY = "JCGenericEvents.FurthestLevelRetry";

	private static JCGenericEvents instance;

	public static JCGenericEvents Inst()
	{
		if (instance == null)
		{
			instance = new JCGenericEvents();
		}
		return instance;
	}

	public JCCustomEvents CustEvents { get; private set; }

	/// <summary>
	/// The level last set by SetUserCurrentLevel.
	/// </summary>
	public int UserCurrentLevel { get; private set; }

	public JCGenericEvents()
	{
		CustEvents = new JCCustomEvents();
	}

	/// <summary>
	/// How many times the furthest level has been retried since it was reached (kept across runs).
	/// </summary>
	public int UserFurthestLevelRetry
	{
		get { return PersistentStorage.GetInt(FURTHEST_LEVEL_RETRY_KEY); }
	}

	public void OpenPopup(BasePopup popup)
	{
		Debug.Log("JCGenericEvents.OpenPopup " + popup.name);
	}

	public void ClosePopup(BasePopup popup)
	{
		Debug.Log("JCGenericEvents.ClosePopup " + popup.name);
	}

	public void EnterPopup(string popupName)
	{
		Debug.Log("JCGenericEvents.EnterPopup " + popupName);
	}

	public void FBShare()
	{
		Debug.Log("JCGenericEvents.FBShare");
	}

	public void StartTutorialStep(int levelNumber, int stepNumber)
	{
		Debug.Log("JCGenericEvents.StartTutorialStep level " + levelNumber + " step " + stepNumber);
	}

	public void FinishTutorialStep(int levelNumber, int stepNumber)
	{
		Debug.Log("JCGenericEvents.FinishTutorialStep level " + levelNumber + " step " + stepNumber);
	}

	public void IncreaseUserFurthestLevelRetry()
	{
		PersistentStorage.SetInt(FURTHEST_LEVEL_RETRY_KEY, UserFurthestLevelRetry + 1);
		Debug.Log("JCGenericEvents.IncreaseUserFurthestLevelRetry " + UserFurthestLevelRetry);
	}

	public void ResetUserFuthestLevelRetry()
	{
		PersistentStorage.SetInt(FURTHEST_LEVEL_RETRY_KEY, 0);
		Debug.Log("JCGenericEvents.ResetUserFuthestLevelRetry");
	}

	public void SetUserCurrentLevel(int level)
	{
		UserCurrentLevel = level;
		Debug.Log("JCGenericEvents.SetUserCurrentLevel " + level);
	}

	public void SocialRateAppShown()
	{
		Debug.Log("JCGenericEvents.SocialRateAppShown");
	}

	public void SocialRateAppDecision(bool rated)
	{
		Debug.Log("JCGenericEvents.SocialRateAppDecision " + rated);
	}
}
