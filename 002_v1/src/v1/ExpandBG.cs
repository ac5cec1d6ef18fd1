using UnityEngine;

namespace v1
{
	/// <summary>
	/// A background drawn at designSize that is scaled to cover the whole screen, whatever its
	/// aspect ratio, with a margin on each side.
	/// </summary>
	public class ExpandBG : MonoBehaviour
	{
		public Vector2 designSize = new Vector2(768f, 1024f);

		/// <summary>
		/// margin: world units the background reaches past each screen edge.
		/// </summary>
		public void UpdateLayout(int margin)
		{
			float width = Screen.width / Main.APP_SCALE + 2 * margin;
			float height = Screen.height / Main.APP_SCALE + 2 * margin;
			float scale = Mathf.Max(width / designSize.x, height / designSize.y);
			transform.localScale = new Vector3(scale, scale, 1f);
		}
	}
}
