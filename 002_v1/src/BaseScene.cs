using UnityEngine;
using v1;

/// <summary>
/// Base of every scene's root class. SceneManager calls Init once after the scene has started and
/// Destroy when the scene is unloaded, and hands it the messages pushed to the current scene.
/// </summary>
public class BaseScene : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Init()
	{
	}

	public virtual void Destroy()
	{
	}

	public virtual bool MessageReciever(MessageData data)
	{
		return false;
	}

	public virtual bool ProcessInput(bool pressed, bool hold, bool released, Vector2 inputPosition, int fingerId)
	{
		return false;
	}

	/// <summary>
	/// Reads this frame's touches, or the mouse when there is no touch, and forwards each to the
	/// scene's ProcessInput; a frame with no input is forwarded too, with every flag false.
	/// </summary>
	public void ProcessInput()
	{
		if (Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				bool pressed = touch.phase == TouchPhase.Began;
				bool released = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
				ProcessInput(pressed, !pressed && !released, released, touch.position, touch.fingerId);
			}
		}
		else
		{
			bool pressed = Input.GetMouseButtonDown(0);
			bool released = Input.GetMouseButtonUp(0);
			ProcessInput(pressed, Input.GetMouseButton(0) && !pressed, released, Input.mousePosition, 0);
		}
	}

	public Ray GetRay(Vector2 inputPosition)
	{
		return Camera.main.ScreenPointToRay(inputPosition);
	}
}
