namespace v1
{
	/// <summary>
	/// Animation a cube plays on the board: at rest, landing, or a time bomb about to go off.
	/// </summary>
	public enum ANIM_STATE
	{
		IDLE,
		BOUNCE,
		BOMBSHAKE
	}
}
