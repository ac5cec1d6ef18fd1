namespace v1
{
	/// <summary>
	/// Scenes as message destinations: the same ids as MessageDefinition.
	/// </summary>
	public enum SCENE_TYPE
	{
		GAME = MessageDefinition.GAMESCENE_MANAGER
	}
}
