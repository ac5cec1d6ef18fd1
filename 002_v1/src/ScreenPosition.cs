/// <summary>
/// Screen position.
/// </summary>
public enum ScreenPosition: int
{
	/// <summary>
	/// Nine positions in row order, from 0 for UpperLeft to 8 for LowerRight.
	/// </summary>
	UpperLeft,
	UpperMiddle,
	UpperRight,
	Left,
	Middle,
	Right,
	LowerLeft,
	LowerMiddle,
	LowerRight,
}
