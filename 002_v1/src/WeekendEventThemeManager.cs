using UnityEngine;

/// <summary>
/// The look of the weekend event: its theme (a campaign's eventTheme) names the background,
/// crying cube and progress panel prefabs.
/// </summary>
public class WeekendEventThemeManager
{
	public const string DEFAULT_THEME = "Default";

	private static WeekendEventThemeManager instance;

	public static WeekendEventThemeManager inst
	{
		get
		{
			if (instance == null)
			{
				instance = new WeekendEventThemeManager();
			}
			return instance;
		}
	}

	public string Theme { get; private set; }

	private WeekendEventThemeManager()
	{
		Theme = DEFAULT_THEME;
	}

	public void SetTheme(string theme)
	{
		Theme = string.IsNullOrEmpty(theme) ? DEFAULT_THEME : theme;
	}

	public Transform GetThemeBackground()
	{
		return Resources.Load("GameScreenBg/BackgroundWeekend_" + Theme, typeof(Transform)) as Transform;
	}

	public Transform GetThemeCryingCube()
	{
		return Resources.Load("Templates/CryingCube_Weekend_" + Theme, typeof(Transform)) as Transform;
	}

	public Transform GetThemeProgressPanel()
	{
		return Resources.Load("Templates/WeeklyProgressPanel_" + Theme, typeof(Transform)) as Transform;
	}
}
