using UnityEngine;
using v1;

/// <summary>
/// A popup of the daily event on the map: OK, Close and the back key (a Close message to its
/// destination) close it, back to the scene state before it.
/// </summary>
public class DailyEventPopup : BaseBigPopup
{
	private Button buttonOK;

	private Button buttonClose;

	private int closeDestination;

	/// <summary>
	/// Shows the buttons and sets the popup's scene state, whose back key comes to closeDestination.
	/// </summary>
	protected void SetupButtons(SceneStateManager.SceneStateType state, int closeDestination)
	{
		this.closeDestination = closeDestination;
		buttonOK = node.Find("ButtonOK").GetComponent<Button>();
		buttonClose = node.Find("ButtonClose").GetComponent<Button>();
		buttonOK.SetText(Localization.res.OK.ToUpper());
		btnList.Add(buttonClose);
		btnList.Add(buttonOK);
		SceneStateManager.SetCurrentSceneState(state);
	}

	public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
	{
		if (toDestroy)
			return false;

		if ((buttonOK != null && buttonOK.ProcessInput(pressed, hold, released, ray)) ||
			(buttonClose != null && buttonClose.ProcessInput(pressed, hold, released, ray)))
		{
			Close();
			return true;
		}
		return false;
	}

	private void Close()
	{
		PopupManager.inst.DespawnPopup(this);
		SceneStateManager.SwitchToPreviousScene();
	}

	protected override void CheckSceneStateMessage()
	{
		var messages = SceneStateManager.GetMessageDataListForThisDestination(closeDestination);
		if (messages != null && messages.Count > 0)
		{
			foreach (MessageData message in messages)
			{
				if (message.EventType == (int)SceneStateManager.SceneEvent.Close && !toDestroy)
				{
					Close();
				}
			}
			SceneStateManager.ClearMessageDataFromDestination(closeDestination);
		}
	}
}
