using UnityEngine;

namespace v1
{
	/// <summary>
	/// "Bonus" over the board once the objective is met with moves, time or bombs left, while the
	/// board sets them off; it goes by itself after showDuration.
	/// </summary>
	public class BonusMessagePopup : BasePopup
	{
		public float showDuration = 1.5f;

		private float shownTime;

		public override void Start()
		{
			node = transform.Find("TransformNode");
			Localization.setLocalizeText(node, "Text", Localization.res.GENERIC_Bonus_Score.ToUpper());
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
