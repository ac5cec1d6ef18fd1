using UnityEngine;

namespace v1
{
	/// <summary>
	/// A medium popup: its panel is under "TransformNode", an extra panel under "BotNode".
	/// </summary>
	public class BaseMediumPopup : BasePopup
	{
		public Transform subNode;

		public override void Start()
		{
			if (node == null)
			{
				node = transform.Find("TransformNode");
			}
			toShow = true;
		}
	}
}
