namespace v1
{
	/// <summary>
	/// Board sounds. PATH2CUBE is followed by one entry per path length: the path sound is
	/// PATH2CUBE + length - 2, up to a path of NoOfCubeComboColorBomb tiles.
	/// </summary>
	public enum BOARD_SFX
	{
		COMBINE1,
		COMBINE2,
		COMBINE3,
		DRAWSTART,
		DRAWCANCELLED,
		FALL_SINGLE,
		FALL_MULTI,
		FLAKE_CRACK,
		PORTAL_ENGAGE,
		PORTAL_CANCLE,
		PUMPKIN_SELECT,
		PUMPKIN_DESELECT,
		PUMPKIN_COMBINE,
		BOMB_EXPLODE,
		SHUFFLE,
		PATHCOMBOBOMB,
		PATH2CUBE,
		PATH3CUBE,
		PATH4CUBE,
		PATH5CUBE,
		PATH6CUBE,
		PATH7CUBE,
		PATH8CUBE,
		PATH9CUBE,
		PATH10CUBE
	}
}
