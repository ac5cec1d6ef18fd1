/// <summary>
/// Plane animations.
/// </summary>
public enum PlaneAnimations {
	/// <summary>
	///  land back.
	/// </summary>
	LandBack,
	/// <summary>
	/// take off back.
	/// </summary>
	TakeOffBack,
	/// <summary>
	/// plane idle back.
	/// </summary>
	IdleBack,
	/// <summary>
	/// land forth.
	/// </summary>
	LandForth,
	/// <summary>
	/// take off forth.
	/// </summary>
	TakeOffForth,
	/// <summary>
	/// plane idle forth. 
	/// </summary>
	IdleForth
}
