using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using v1;

/// <summary>
/// Loads scenes by name, keeps the current one, and delivers pushed messages to the current
/// scene and to every MessageHandler.
/// </summary>
public class SceneManager : MonoBehaviour
{
	public static SceneManager inst;

	/// <summary>
	/// True while the loading splash is to be shown; fadeOutSplash clears it when the fade ends.
	/// </summary>
	public static bool miniLoaderCheck;

	/// <summary>
	/// Scenes whose root class is not named after the scene.
	/// </summary>
	private static readonly Dictionary<string, string> sceneClassNames = new Dictionary<string, string>
	{
		{ "GameScreen", "v1.GameSceeneManager" },
	};

	public GameObject currentScene;

	public string currentSceneName = "";

	public string previousSceneName = "";

	private BaseScene currentBaseScene;

	void Awake()
	{
		inst = this;
		DontDestroyOnLoad(this);
	}

	public void LoadScene(string sceneName, bool isAdditive = false, bool showMiniLoader = false)
	{
		LoadSceneWithDifferentBackground(sceneName, null, isAdditive, showMiniLoader);
	}

	/// <summary>
	/// Unloads the current scene (its Destroy, then the objects under its root) and makes the
	/// named scene's root, with the background prefab under it when one is given. The scene's Init
	/// runs once, on the frame after its Start.
	/// </summary>
	public void LoadSceneWithDifferentBackground(string sceneName, Transform backgroundPrefab, bool isAdditive = false, bool showMiniLoader = false)
	{
		miniLoaderCheck = showMiniLoader;
		if (currentScene != null)
		{
			if (currentBaseScene != null)
			{
				currentBaseScene.Destroy();
			}
			// The open popups are under the scene's root and go with it.
			PopupManager.inst.ForceDespawnAllPopup();
			Destroy(currentScene);
		}
		previousSceneName = currentSceneName;
		currentSceneName = sceneName;

		GameObject prefab = Resources.Load("Scenes/" + sceneName, typeof(GameObject)) as GameObject;
		currentScene = (GameObject)Instantiate(prefab);
		currentScene.name = sceneName;
		if (backgroundPrefab != null)
		{
			Transform background = (Transform)Instantiate(backgroundPrefab);
			background.parent = currentScene.transform;
		}

		currentBaseScene = null;
		Type sceneClass = FindSceneClass(sceneName);
		if (sceneClass != null)
		{
			// The scene carries its class, or gets it here; never twice.
			currentBaseScene = (BaseScene)(currentScene.GetComponent(sceneClass) ?? currentScene.AddComponent(sceneClass));
			StartCoroutine(InitScene(currentBaseScene));
		}
		Debug.Log("SceneManager.LoadScene " + sceneName);
	}

	private IEnumerator InitScene(BaseScene scene)
	{
		yield return null;
		if (scene != null && scene == currentBaseScene)
		{
			scene.Init();
		}
	}

	private static Type FindSceneClass(string sceneName)
	{
		string className;
		if (!sceneClassNames.TryGetValue(sceneName, out className))
		{
			// Numbered scenes such as "LevelSelect2" share the class of their base name.
			className = sceneName.TrimEnd("0123456789".ToCharArray());
		}
		Type type = typeof(SceneManager).Assembly.GetType(className);
		if (type == null || !typeof(BaseScene).IsAssignableFrom(type))
		{
			return null;
		}
		return type;
	}

	/// <summary>
	/// True when the current scene or a MessageHandler handled the message.
	/// </summary>
	public bool PushMessageData(MessageData data)
	{
		bool handled = false;
		if (currentBaseScene != null)
		{
			handled |= currentBaseScene.MessageReciever(data);
		}
		foreach (MessageHandler handler in FindObjectsOfType<MessageHandler>())
		{
			handled |= handler.MessageReciever(data);
		}
		return handled;
	}
}
