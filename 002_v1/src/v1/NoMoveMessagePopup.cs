using UnityEngine;

namespace v1
{
	/// <summary>
	/// "No more combinations possible!" while the paused board shuffles; it goes by itself after
	/// showDuration (the board resumes play when its shuffle ends).
	/// </summary>
	public class NoMoveMessagePopup : BasePopup
	{
		public float showDuration = 1.5f;

		private float shownTime;

		public override void Start()
		{
			node = transform.Find("TransformNode");
			Localization.setLocalizeText(node, "Text", Localization.res.FailShuffle.ToUpper());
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
				}
			}
		}
	}
}
