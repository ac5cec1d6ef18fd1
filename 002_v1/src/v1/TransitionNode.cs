using System.Collections.Generic;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// One tween of a Transition: from the value the object has when it starts (startTime seconds
	/// after activation) to target, over duration seconds. Colours use x, y, z, w as r, g, b, a;
	/// numbers use target.x.
	/// </summary>
	public class TransitionNode
	{
		public string name;
		public TRANS_TYPE type;
		public Vector4 target;
		public float startTime;
		public float duration;
		public string textFormat = "0";
		public MathUtils.EaseEquation EaseSRTX;
		public MathUtils.EaseEquation EaseSRTY;
		public MathUtils.EaseEquation EaseSRTZ;
		public bool active = true;
		public bool finished;
		public List<TargetNode> targetNodes;

		// Time since activation and the value the tween started from.
		public float elapsed;
		public bool started;
		public Vector4 start;
	}
}
