using UnityEngine;

namespace v1
{
	/// <summary>
	/// A tk2d button: "Anim/Sprite" holds its sprite and collider, "Anim/Text" its label. A click is
	/// a press and a release both on the collider while the button is enabled.
	/// </summary>
	public class Button : AnimatedSprite
	{
		public bool disabled;

		// Whether the button plays its leading (attention) animation; the store slots set it.
		public bool DoLeadingAnimation;

		private bool isPressed;
		private Collider hitCollider;

		public override void Init()
		{
			base.Init();
			if (hitCollider == null)
			{
				hitCollider = transform.Find("Anim/Sprite").GetComponent<Collider>();
			}
		}

		public virtual bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			Init();
			if (disabled || !gameObject.activeInHierarchy || hitCollider == null)
			{
				isPressed = false;
				return false;
			}
			RaycastHit hit;
			bool over = hitCollider.Raycast(ray, out hit, float.MaxValue);
			if (pressed && over)
			{
				isPressed = true;
				Play("down");
			}
			else if (released)
			{
				bool clicked = isPressed && over;
				if (isPressed)
				{
					Play("up");
				}
				isPressed = false;
				return clicked;
			}
			return false;
		}

		public void SetText(string text)
		{
			Localization.setLocalizeText(transform.Find("Anim"), "Text", text);
		}

		/// <summary>
		/// Shows the sprite of that name on "Anim/Sprite" (the store slots pick the button colour so).
		/// </summary>
		public void UpdateSprite(string spriteName)
		{
			Init();
			if (sprite != null)
			{
				sprite.SetSprite(spriteName);
			}
		}

		public void EnableButton(bool enable, bool animate)
		{
			disabled = !enable;
			if (animate)
			{
				Play(enable ? "up" : "disable");
			}
		}
	}
}
