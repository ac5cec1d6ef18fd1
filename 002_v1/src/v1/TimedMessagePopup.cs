using UnityEngine;

namespace v1
{
	/// <summary>
	/// A message over the board, its text under "TransformNode", that goes by itself after
	/// showDuration; TimeUp then runs.
	/// </summary>
	public class TimedMessagePopup : BasePopup
	{
		public float showDuration = 1.5f;

		private float shownTime;

		/// <summary>
		/// Shows the message's text.
		/// </summary>
		protected void ShowText(string text)
		{
			node = transform.Find("TransformNode");
			Localization.setLocalizeText(node, "Text", text.ToUpper());
			toShow = true;
		}

		public override void Update()
		{
			base.Update();
			if (!toDestroy)
			{
				shownTime += Time.deltaTime;
				if (shownTime >= showDuration)
				{
					PopupManager.inst.DespawnPopup(this);
					TimeUp();
				}
			}
		}

		/// <summary>
		/// What follows the message once it has gone.
		/// </summary>
		protected virtual void TimeUp()
		{
		}
	}
}
