/*
 * Drives a tk2d sprite found under the child path Anim/Sprite: it plays button-state animation
 * clips and fades the sprite's alpha over time, and can destroy the object when a fade ends. Init
 * runs from both Start and OnSpawned, and stops once a sprite has been found. Fade records a start
 * alpha, a target alpha and a rate, and resets t. Update then moves t toward 1 each frame and
 * writes the interpolated alpha. Fade reads the sprite directly, so Init must have found one
 * first.
 */
using UnityEngine;

namespace v1
{
	public class AnimatedSprite : MonoBehaviour
	{
		public tk2dBaseSprite sprite;

		bool destroyWhenReady = false;
		protected bool initialized = false;
		/// <summary>
		/// t at 1 means no fade is running; Update does work only while t is below 1.
		/// </summary>
		float t = 1f;
		float startAlpha;
		float targetAlpha;
		float timeScale;

		public Color color
		{
			set
			{
				sprite.color = value;
			}
			get
			{
				return sprite.color;
			}
		}

		public Color colorRGB
		{
			set
			{
				sprite.color = new Color(value.r, value.g, value.b, sprite.color.a);
			}
		}

		public bool isVisible
		{
			get
			{
				// This reports the fade target, not the current alpha, so a sprite that is fading
				// out counts as hidden from the moment the fade starts.
				return targetAlpha > 0f;
			}
		}

		void Start()
		{
			Init();
		}

		void OnSpawned()
		{
			Init();
		}

		public virtual void Init()
		{
			if (!initialized)
			{
				// tk2dSprite is tried before tk2dSlicedSprite; if neither is found, initialized
				// stays false, so the next Start or OnSpawned searches again.
				sprite = this.gameObject.transform.Find("Anim").Find("Sprite").GetComponent<tk2dSprite>();
				if (sprite == null) {
					sprite = this.transform.Find ("Anim").Find ("Sprite").GetComponent<tk2dSlicedSprite> ();
					if (sprite == null) {
						return;
					}
				}

				startAlpha = targetAlpha = sprite.color.a;
				initialized = true;
			}
		}

		public virtual void Play(string clipName)
		{
			Animation anim = (sprite) ? sprite.GetComponent<Animation>() : null;

			if (sprite != null) {
				// Only these exact runtime type names match, so a subclass of either sprite type
				// plays no clips.
				if (((sprite.GetType ()).ToString () == "tk2dSprite") || ((sprite.GetType ()).ToString () == "tk2dSlicedSprite")) {
					if (clipName == "up") {
						// The colour clip plays only if the sprite's Animation has it, but the
						// Anim child's button clip is played regardless; "disable" has no Anim
						// clip.
						if (anim != null)
							PlayClip (anim, "buttoncolor_up");
						this.gameObject.transform.Find ("Anim").GetComponent<Animation> ().Play ("button_up");
					} else if (clipName == "down") {
						if (anim != null)
							PlayClip (anim, "buttoncolor_down");
						this.gameObject.transform.Find ("Anim").GetComponent<Animation> ().Play ("button_down");
					} else if (clipName == "disable") {
						if (anim != null)
							PlayClip (anim, "buttoncolor_disable");
					}
				}
			}
		}

		void PlayClip( Animation anim, string clip )
		{
			if ( anim.GetClip( clip ) )
				anim.Play( clip );
		}

		public virtual void Stop()
		{
			Animation anim = (sprite) ? sprite.GetComponent<Animation>() : null;
			if (anim != null) {
				anim.Stop ();
			}
		}

		public virtual void FadeIn(float duration = 1f)
		{
			Fade (1f, duration);
		}

		public virtual void FadeOut(float duration = 1f)
		{
			Fade (0f, duration);
		}

		public virtual void FadeOutAndDestroy(float duration = 1f)
		{
			Fade (0f, duration);
			destroyWhenReady = true;
		}

		public virtual void Fade(float alpha, float duration = 1f)
		{
			t = 0f;
			// A later fade cancels a pending destroy; FadeOutAndDestroy sets it again after this.
			destroyWhenReady = false;
			startAlpha = sprite.color.a;
			targetAlpha = alpha;
			// A duration of 0.5 gives timeScale 2, so t reaches 1 after about 0.5 s of accumulated
			// deltaTime.
			timeScale = 1f / duration;
		}

		public virtual void Update()
		{
			if (t < 1f)
			{
				t += Time.deltaTime * timeScale;
				Color color = sprite.color;
				if (t < 1f)
				{
					// For example, startAlpha 1, targetAlpha 0 and t 0.25 give alpha 0.75.
					color.a = Mathf.Lerp(startAlpha, targetAlpha, t);
				}
				else
				{
					// Clamping t to 1 ends the fade on this frame; a pending destroy returns
					// before the colour is written.
					t = 1f;
					color.a = targetAlpha;
					if (destroyWhenReady)
					{
						Destroy(gameObject);
						return;
					}
				}
				sprite.color = color;
			}
		}
	}

}
