/// <summary>
/// Base of the map scenes (the level select). BriefPopup finds it on the current scene's root.
/// </summary>
public abstract class AbstractLevelSelect : BaseScene
{
	/// <summary>
	/// Highlights (or clears) the panel of the level whose brief is open.
	/// </summary>
	public abstract void HilightPanel(bool on);
}
