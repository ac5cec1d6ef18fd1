using UnityEngine;

namespace v1
{
	/// <summary>
	/// The weekend event's progress track shown under the fail popup (the theme's progress panel
	/// prefab). Its Animation holds one clip per step, "Step{n}", moving the marker onto step n;
	/// the step is the event level.
	/// </summary>
	public class WeeklyProgressPanel : MonoBehaviour
	{
		private int currentStep;

		/// <summary>
		/// Puts the marker on the step of a level: with animate the step's clip plays, otherwise
		/// the marker is placed at the end of it at once.
		/// </summary>
		public void SetProgressAnimation(int levelId, bool animate)
		{
			currentStep = levelId;
			Animation anim = GetComponent<Animation>();
			string clipName = ClipName(currentStep);
			anim.Play(clipName);
			if (!animate)
			{
				anim[clipName].normalizedTime = 1f;
			}
		}

		/// <summary>
		/// Moves the marker on to the next step.
		/// </summary>
		public void PlayNext()
		{
			currentStep++;
			GetComponent<Animation>().Play(ClipName(currentStep));
		}

		/// <summary>
		/// Seconds that PlayNext's clip lasts.
		/// </summary>
		public float GetNextAnimationLength()
		{
			AnimationClip clip = GetComponent<Animation>().GetClip(ClipName(currentStep + 1));
			return clip != null ? clip.length : 0f;
		}

		private static string ClipName(int step)
		{
			return "Step" + step;
		}
	}
}
