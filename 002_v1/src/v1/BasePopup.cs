using System;
using System.Collections.Generic;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// Base of every popup. PopupManager calls Init, UpdateLayout and AddCallback on spawn; the popup
	/// sets toShow once its content is ready, and Update then shows it and, after
	/// PopupManager.delayShowingButton, the buttons in btnList. DespawnPopup plays the exit
	/// animation; PopupManager destroys the popup once IsFinishedDestroy is true.
	/// </summary>
	public class BasePopup : MonoBehaviour
	{
		public Transform node;
		public List<Button> btnList = new List<Button>();
		public bool toShow;
		public bool toDestroy;
		public Action<string> callback;
		public string destroyAnimName = "ScaleOUT";
		public bool dontDestroyOnLoad;

		public JCCustomEvents.DisplayType? DisplayType { get; set; }

		protected string param = "";

		private bool isShown;
		private float showTime;
		private int buttonsShown;
		private bool forceDestroy;

		public virtual void Start()
		{
		}

		public virtual void Update()
		{
			if (toShow && !isShown && !toDestroy)
			{
				isShown = true;
				showTime = 0f;
				PlayAnimation("ScaleIN");
			}
			if (isShown && !toDestroy)
			{
				showTime += Time.deltaTime;
				// Buttons added after the first ones were shown appear as well.
				if (showTime >= PopupManager.delayShowingButton)
				{
					for (; buttonsShown < btnList.Count; buttonsShown++)
					{
						if (btnList[buttonsShown] != null)
						{
							btnList[buttonsShown].gameObject.SetActive(true);
						}
					}
				}
			}
			CheckSceneStateMessage();
		}

		public virtual void Init(string param)
		{
			this.param = param;
		}

		public virtual bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			return false;
		}

		public virtual void DespawnPopup()
		{
			if (toDestroy)
			{
				return;
			}
			toDestroy = true;
			if (destroyAnimName != "emptyanim")
			{
				PlayAnimation(destroyAnimName);
			}
		}

		/// <summary>
		/// Despawns without waiting for the exit animation; the popup's own despawn still runs
		/// first, so it drops the handlers it registered.
		/// </summary>
		public void ForceDespawnPopup()
		{
			if (!toDestroy)
			{
				DespawnPopup();
			}
			toDestroy = true;
			forceDestroy = true;
		}

		public bool IsFinishedDestroy()
		{
			if (!toDestroy)
			{
				return false;
			}
			if (forceDestroy || destroyAnimName == "emptyanim")
			{
				return true;
			}
			Animation anim = AnimationOfNode();
			return anim == null || !anim.IsPlaying(destroyAnimName);
		}

		public virtual void ReStartPopup()
		{
		}

		public virtual void SetAllText()
		{
		}

		public virtual void UpdateLayout()
		{
		}

		public void AddCallback(Action<string> callback)
		{
			this.callback = callback;
		}

		protected virtual void CheckSceneStateMessage()
		{
		}

		private Animation AnimationOfNode()
		{
			Transform target = node != null ? node : transform;
			return target.GetComponent<Animation>();
		}

		private void PlayAnimation(string clipName)
		{
			Animation anim = AnimationOfNode();
			if (anim != null && anim.GetClip(clipName) != null)
			{
				anim.Play(clipName);
			}
		}
	}
}
