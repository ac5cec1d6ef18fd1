using UnityEngine;

namespace v1
{
	/// <summary>
	/// The animation state of a cube's scene object; each state plays its clip on the cube's
	/// "Sprite" child.
	/// </summary>
	public class CubeAnim : MonoBehaviour
	{
		public ANIM_STATE State { get; private set; }

		public void SetState(ANIM_STATE state)
		{
			State = state;
			Transform sprite = transform.Find("Sprite");
			Animation animation = sprite != null ? sprite.GetComponent<Animation>() : null;
			if (animation != null)
			{
				animation.Play(state.ToString().ToLowerInvariant());
			}
		}
	}
}
