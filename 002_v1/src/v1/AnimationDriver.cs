/*
 * Static helpers that set up Transition components: one counts a text mesh's number up or down,
 * one moves an object to a position, and one asks whether that move is still running. Each setup
 * builds a node with AddNode, fills in its type, target and timing, then hands it to CommitNode.
 */
using UnityEngine;

namespace v1
{
	public class AnimationDriver 
	{
		public AnimationDriver ()
		{
		}

		/// <summary>
		/// Runningtexts transition.
		/// </summary>
		/// <param name="fx">Fx.</param>
		/// <param name="start">Start.</param>
		/// <param name="target">Target.</param>
		/// <param name="time">Time.</param>
		/// <param name="format">Format.</param>
		/// <param name="ease">Ease.</param>
		public static void SetupRunningText (GameObject fx,int start,int target,float time,string format = "0",MathUtils.EaseEquation ease = null)
		{
			tk2dTextMesh runningText = fx.GetComponent<tk2dTextMesh> ();
			// The text shows the start value at once, before the number node runs from time 0.
			runningText.text = "" + start;
			runningText.Commit ();
			
			Transition tx = fx.GetComponent<Transition>();
			TransitionNode n = tx.AddNode("");
			n.type = TRANS_TYPE.NUMBER;
			// Only target.x carries the final number; format goes to the node's text format.
			n.target.x = target;
			n.startTime = 0;
			n.duration = time;
			n.textFormat = format;
			if(ease != null)
			{
				// One ease is used for all three axes; with no ease given, the node keeps whatever
				// ease it already had.
				n.EaseSRTX =n.EaseSRTY= n.EaseSRTZ = ease;
			}
			tx.CommitNode(n);
		}


		/// <summary>
		/// Setups the moving sprite.
		/// </summary>
		/// <param name="fx">Fx.</param>
		/// <param name="target">Target.</param>
		/// <param name="time">Time.</param>
		/// <param name="ease">Ease.</param>
		public static void SetupMovingSprite (Transition fx,Vector3 target,float time,MathUtils.EaseEquation ease = null)
		{
			// Resetting and clearing first replaces any earlier move, so only the new "pos" node
			// that IsMoving looks up remains.
			fx.Reset ();
			fx.ClearAllNode ();
			TransitionNode n = fx.AddNode ("pos");
			n.type = TRANS_TYPE.POSITION;
			n.target.x = target.x;
			n.target.y = target.y;
			n.target.z = target.z;
			n.startTime = 0;
			n.duration = time;
			if(ease != null)
			{
				n.EaseSRTX =ease;
				n.EaseSRTY= ease;
				n.EaseSRTZ = ease;
			}
			fx.CommitNode(n);
		}

		public static bool IsMoving (Transition fx)
		{
			TransitionNode n = fx.GetNode ("pos");
			// With no "pos" node, for example before SetupMovingSprite has run, the object counts
			// as not moving.
			if (n == null) {
				return false;	
			}
			return !n.finished;
		}
	}
}
