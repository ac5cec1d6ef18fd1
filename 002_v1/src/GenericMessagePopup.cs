using System;
using UnityEngine;
using v1;

/// <summary>
/// A message popup: a description ("TransformNode/Text") with an OK and a Close button. The
/// spawner sets the texts and the button callbacks right after SpawnPopup, before Start; a
/// callback returning true closes the popup, and a button without a callback just closes it. The
/// back key acts as the Close button.
/// </summary>
public class GenericMessagePopup : BasePopup
{
	protected Button buttonOK;

	protected Button buttonClose;

	private Func<bool> okButtonCallback;

	private Func<bool> closeButtonCallback;

	// Subclasses declare their own protected override Start, which hides BasePopup's.
	protected new virtual void Start()
	{
		FindButtons();
		if (buttonClose != null)
		{
			btnList.Add(buttonClose);
		}
		if (buttonOK != null)
		{
			btnList.Add(buttonOK);
		}
		toShow = true;
		SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.GenericMessagePopup);
	}

	public override void Update()
	{
		base.Update();
	}

	// The spawner's setup (SetupPopup, the setters) runs before Start and writes under node.
	public override void Init(string param)
	{
		base.Init(param);
		Node();
	}

	public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
	{
		if (toDestroy)
		{
			return false;
		}
		if (buttonOK != null && buttonOK.ProcessInput(pressed, hold, released, ray))
		{
			OnButton(okButtonCallback);
			return true;
		}
		if (buttonClose != null && buttonClose.ProcessInput(pressed, hold, released, ray))
		{
			OnButton(closeButtonCallback);
			return true;
		}
		return false;
	}

	public void SetDescriptionText(string text)
	{
		Localization.setLocalizeText(Node(), "Text", text);
	}

	public void SetOKButtonText(string text)
	{
		FindButtons();
		if (buttonOK != null)
		{
			buttonOK.SetText(text);
		}
	}

	public void SetCloseButtonText(string text)
	{
		FindButtons();
		if (buttonClose != null)
		{
			buttonClose.SetText(text);
		}
	}

	public void SetupOKButtonCallback(Func<bool> callback)
	{
		okButtonCallback = callback;
	}

	public void SetupCloseButtonCallback(Func<bool> callback)
	{
		closeButtonCallback = callback;
	}

	public virtual void ClosePopup()
	{
		if (toDestroy)
		{
			return;
		}
		PopupManager.inst.DespawnPopup(this, false, false);
		SceneStateManager.SwitchToPreviousScene();
	}

	protected override void CheckSceneStateMessage()
	{
		int destination = MessageDefinition.GENERIC_MESSAGE_POPUP;
		var messageList = SceneStateManager.GetMessageDataListForThisDestination(destination);
		if (messageList == null || messageList.Count == 0)
		{
			return;
		}
		SceneStateManager.ClearMessageDataFromDestination(destination);
		if (!toDestroy && messageList.Exists(m => m.EventType == (int)SceneStateManager.SceneEvent.Close))
		{
			OnBackKey();
		}
	}

	/// <summary>
	/// The back key: what the Close button does.
	/// </summary>
	protected virtual void OnBackKey()
	{
		OnButton(closeButtonCallback);
	}

	protected void OnButton(Func<bool> buttonCallback)
	{
		if (buttonCallback == null || buttonCallback())
		{
			ClosePopup();
		}
	}

	protected Transform Node()
	{
		if (node == null)
		{
			node = transform.Find("TransformNode");
		}
		return node;
	}

	private void FindButtons()
	{
		if (buttonOK == null)
		{
			buttonOK = FindButton("ButtonOK");
		}
		if (buttonClose == null)
		{
			buttonClose = FindButton("ButtonClose");
		}
	}

	protected Button FindButton(string name)
	{
		Transform buttonTransform = Node() != null ? Node().Find(name) : null;
		return buttonTransform != null ? buttonTransform.GetComponent<Button>() : null;
	}
}
