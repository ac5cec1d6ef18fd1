using System;
using UnityEngine;

/// <summary>
/// The weekend event's gate: a GenericMessagePopup with an unlock button ("ButtonUnlock") that
/// starts the event (or restarts it, when a lost level offers it). The close-event callback runs when the popup is left by the back key rather
/// than by one of its buttons.
/// </summary>
public class WeekendGatePopup : GenericMessagePopup
{
	private v1.Button buttonUnlock;

	private Func<bool> unlockButtonCallback;

	private Action closeEventCallback;

	protected override void Start()
	{
		base.Start();
		// The map's gate: unlock starts the event.
		unlockButtonCallback = unlockButtonCallback ?? (() => { WeekendEventManager.GetInstance().StartEvent(); return true; });
		buttonUnlock = FindButton("ButtonUnlock");
		if (buttonUnlock != null)
		{
			btnList.Add(buttonUnlock);
		}
	}

	public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
	{
		if (toDestroy)
		{
			return false;
		}
		if (buttonUnlock != null && buttonUnlock.ProcessInput(pressed, hold, released, ray))
		{
			OnButton(unlockButtonCallback);
			return true;
		}
		return base.ProcessInput(pressed, hold, released, ray);
	}

	public void SetupCallbackForCloseEvent(Action callback)
	{
		closeEventCallback = callback;
	}

	public void SetupCallbackForUnlockButton(Func<bool> callback)
	{
		unlockButtonCallback = callback;
	}

	protected override void OnBackKey()
	{
		if (closeEventCallback != null)
		{
			closeEventCallback();
		}
		ClosePopup();
	}
}
