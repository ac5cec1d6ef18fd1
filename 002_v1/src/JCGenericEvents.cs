using UnityEngine;
using v1;

/// <summary>
/// The game's analytics events; each call is written to the log.
/// </summary>
public class JCGenericEvents
{
	private static JCGenericEvents instance;

	public static JCGenericEvents Inst()
	{
		if (instance == null)
		{
			instance = new JCGenericEvents();
		}
		return instance;
	}

	public void OpenPopup(BasePopup popup)
	{
		Debug.Log("JCGenericEvents.OpenPopup " + popup.name);
	}

	public void ClosePopup(BasePopup popup)
	{
		Debug.Log("JCGenericEvents.ClosePopup " + popup.name);
	}
}
