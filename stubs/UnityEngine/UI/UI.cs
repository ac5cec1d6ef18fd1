// Stand-in for the Unity engine's UnityEngine.UI (Text, Button, InputField), written for this project: data holders, nothing is drawn.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		string m_Text = "";

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}

		public Color color { get; set; } = Color.white;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();

		// Stand-in only: a click as the pointer would make it.
		public void Click()
		{
			if (interactable && isActiveAndEnabled)
				onClick.Invoke();
		}

		internal override void AfterClone()
		{
			onClick = new ButtonClickedEvent();
		}
	}

	public class InputField : Selectable
	{
		string m_Text = "";

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}
	}
}
