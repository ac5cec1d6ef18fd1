using UnityEngine;

namespace v1
{
	/// <summary>
	/// The small "i" button of a booster button. ProcessInputInt tells the popup what the input did
	/// to it: 0 nothing, 1 a click, 2 a press on it still going on (the popup then leaves the input
	/// to nobody else).
	/// </summary>
	public class InfoButton : Button
	{
		private bool pressedOnIt;

		public int ProcessInputInt(bool pressed, bool hold, bool released, Ray ray)
		{
			if (ProcessInput(pressed, hold, released, ray))
			{
				pressedOnIt = false;
				return 1;
			}
			if (released || disabled || !gameObject.activeInHierarchy)
			{
				pressedOnIt = false;
				return 0;
			}
			if (pressed)
			{
				Collider hitCollider = transform.Find("Anim/Sprite").GetComponent<Collider>();
				RaycastHit hit;
				pressedOnIt = hitCollider != null && hitCollider.Raycast(ray, out hit, float.MaxValue);
			}
			return pressedOnIt ? 2 : 0;
		}
	}
}
