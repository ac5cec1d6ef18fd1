using UnityEngine;
using v1;

/// <summary>
/// The game's entry object: boots the shared state, then loads the first scene.
/// </summary>
public class Main : MonoBehaviour
{
	public static Main inst;

	/// <summary>
	/// World units per screen pixel of the game's camera.
	/// </summary>
	public static float APP_SCALE = 1f;

	public const string FIRST_SCENE = "LevelSelect";

	public bool HideGodModeButton;

	public LevelData currentLevelData;

	void Awake()
	{
		inst = this;
		DontDestroyOnLoad(this);
		SceneStateManager.Init();
		FileVersionData.Load();
		FileVersionData.Save();
		Localization.Init();
	}

	void Start()
	{
		SceneManager.inst.LoadScene(FIRST_SCENE);
	}

	void Update()
	{
		SceneStateManager.Update();
	}
}
