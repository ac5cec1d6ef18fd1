using UnityEngine;

/// <summary>
/// Frames per second, averaged over half a second; while ShowConsole is set (debug builds, from
/// GameSceeneManager) the value is shown on the object's GUIText.
/// </summary>
public class HUDFPS : MonoBehaviour
{
	public static bool ShowConsole = false;

	public float updateInterval = 0.5f;

	public float fps = 0f;

	private float accum = 0f;

	private int frames = 0;

	private float timeleft = 0.5f;

	void Update()
	{
		timeleft -= Time.deltaTime;
		accum += Time.timeScale / Time.deltaTime;
		++frames;

		if (timeleft <= 0f)
		{
			fps = accum / frames;
			timeleft = updateInterval;
			accum = 0f;
			frames = 0;

			if (ShowConsole)
			{
				GUIText label = GetComponent<GUIText>();
				if (label != null)
				{
					label.text = fps.ToString("F2") + " FPS";
				}
			}
		}
	}
}
