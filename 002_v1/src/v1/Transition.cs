/*
 * Tweens its own GameObject's local position, rotation, scale, tk2d sprite or text colour, or a
 * number shown in a tk2d text mesh. Start, reached through CommitNode or ActivateNode, rewinds a
 * node and adds it to the running list that Update walks each frame. A node waits startTime, reads
 * the current value once, blends to target over duration, then writes target exactly and starts
 * its targetNodes, so nodes chain.
 */
using System.Collections.Generic;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// A tween component holding named nodes (position, rotation, scale, colour, number). A
	/// committed active node runs on the frames that follow; a finished node starts the nodes
	/// its targetNodes point at.
	/// </summary>
	public class Transition : MonoBehaviour
	{
		public bool isActive;

		/// <summary>
		/// Every registered node, found by name; running holds only the nodes Update advances, each
		/// at most once.
		/// </summary>
		private readonly List<TransitionNode> nodes = new List<TransitionNode>();
		private readonly List<TransitionNode> running = new List<TransitionNode>();

		public TransitionNode AddNode(string name)
		{
			TransitionNode node = new TransitionNode();
			node.name = name;
			nodes.Add(node);
			return node;
		}

		public TransitionNode GetNode(string name)
		{
			return nodes.Find(n => n.name == name);
		}

		/// <summary>
		/// Makes the node ready to run; an active node starts now.
		/// </summary>
		public void CommitNode(TransitionNode node)
		{
			// A node made by AddNode is already listed, so committing it adds no duplicate.
			if (!nodes.Contains(node))
			{
				nodes.Add(node);
			}
			if (node.active)
			{
				Start(node);
			}
		}

		public void ActivateNode(string name)
		{
			TransitionNode node = GetNode(name);
			if (node != null)
			{
				Start(node);
			}
		}

		public void DeactivateAllNodes()
		{
			foreach (TransitionNode node in nodes)
			{
				node.active = false;
			}
			// Emptying running stops progress at once; the object keeps the values last written.
			running.Clear();
		}

		/// <summary>
		/// Stops every node where it is; the nodes stay.
		/// </summary>
		public void Reset()
		{
			DeactivateAllNodes();
			isActive = false;
		}

		public void ClearAllNode()
		{
			nodes.Clear();
			running.Clear();
		}

		private void Start(TransitionNode node)
		{
			// Restarting a running or finished node rewinds its clock and makes it read its start
			// value again.
			node.active = true;
			node.finished = false;
			node.started = false;
			node.elapsed = 0f;
			if (!running.Contains(node))
			{
				running.Add(node);
			}
		}

		void Update()
		{
			if (running.Count == 0)
			{
				return;
			}
			// Iterates over a copy because finished nodes are removed and chained nodes are added
			// during the loop.
			foreach (TransitionNode node in running.ToArray())
			{
				if (!node.active)
				{
					running.Remove(node);
					continue;
				}
				node.elapsed += Time.deltaTime;
				if (node.elapsed < node.startTime)
				{
					continue;
				}
				if (!node.started)
				{
					node.started = true;
					// The start value is read at the first frame past the delay, not at
					// activation.
					node.start = Read(node.type);
				}
				// Example: startTime 0.5, duration 2 and elapsed 1.5 give t = 0.5; a duration of
				// zero or less finishes on the first frame after the delay.
				float t = node.duration <= 0f ? 1f : Mathf.Clamp01((node.elapsed - node.startTime) / node.duration);
				Vector4 value = new Vector4(
					Ease(node.EaseSRTX, node.start.x, node.target.x, t),
					Ease(node.EaseSRTY, node.start.y, node.target.y, t),
					Ease(node.EaseSRTZ, node.start.z, node.target.z, t),
					Ease(node.EaseSRTX, node.start.w, node.target.w, t));
				// On the last frame the target itself is written, so the eased value never leaves
				// the object short.
				Write(node, t >= 1f ? node.target : value);
				if (t >= 1f)
				{
					node.finished = true;
					node.active = false;
					running.Remove(node);
					if (node.targetNodes != null)
					{
						foreach (TargetNode next in node.targetNodes)
						{
							if (next.node != null)
							{
								// A chained node is not in this frame's copy, so it first advances
								// on the next frame.
								Start(next.node);
							}
						}
					}
				}
			}
		}

		private static float Ease(MathUtils.EaseEquation ease, float from, float to, float t)
		{
			// Without an ease function the axis moves linearly.
			return ease != null ? ease(from, to, t) : from + (to - from) * t;
		}

		private Vector4 Read(TRANS_TYPE type)
		{
			switch (type)
			{
			case TRANS_TYPE.POSITION:
				return transform.localPosition;
			case TRANS_TYPE.ROTATION:
				return transform.localEulerAngles;
			case TRANS_TYPE.SCALE:
				return transform.localScale;
			case TRANS_TYPE.COLOR:
				tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
				if (sprite != null)
				{
					return sprite.color;
				}
				tk2dTextMesh mesh = GetComponent<tk2dTextMesh>();
				// With neither component, the colour starts from opaque white.
				return mesh != null ? (Vector4)mesh.color : new Vector4(1f, 1f, 1f, 1f);
			case TRANS_TYPE.NUMBER:
				tk2dTextMesh text = GetComponent<tk2dTextMesh>();
				float number;
				// Text that does not parse as a float counts from 0.
				return new Vector4(text != null && float.TryParse(text.text, out number) ? number : 0f, 0f, 0f, 0f);
			}
			return Vector4.zero;
		}

		private void Write(TransitionNode node, Vector4 value)
		{
			switch (node.type)
			{
			case TRANS_TYPE.POSITION:
				transform.localPosition = value;
				break;
			case TRANS_TYPE.ROTATION:
				transform.localEulerAngles = value;
				break;
			case TRANS_TYPE.SCALE:
				transform.localScale = value;
				break;
			case TRANS_TYPE.COLOR:
				tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
				if (sprite != null)
				{
					sprite.color = value;
				}
				else
				{
					tk2dTextMesh mesh = GetComponent<tk2dTextMesh>();
					if (mesh != null)
					{
						mesh.color = value;
					}
				}
				break;
			case TRANS_TYPE.NUMBER:
				tk2dTextMesh text = GetComponent<tk2dTextMesh>();
				if (text != null)
				{
					text.text = value.x.ToString(string.IsNullOrEmpty(node.textFormat) ? "0" : node.textFormat);
					text.Commit();
				}
				break;
			}
		}
	}
}
