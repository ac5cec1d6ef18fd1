using UnityEngine;
using v1;

/// <summary>
/// The daily event's gate on the map: the event in progress, or just completed. SetupPopup is
/// called right after the spawn and shows the panel of the mode ("InProgress" or "Completed").
/// OK, Close and the back key close it. (Starting a daily level is not in the code.)
/// </summary>
public class DailyGatePopup : BaseBigPopup
{
	public enum PopupMode
	{
		INPROGRESS,
		COMPLETED,
	}

	private PopupMode mode;

	private Button buttonOK;

	private Button buttonClose;

	public PopupMode Mode
	{
		get { return mode; }
	}

	public void SetupPopup(PopupMode mode)
	{
		this.mode = mode;
		if (node == null)
		{
			node = transform.Find("TransformNode");
		}
		node.Find("InProgress").gameObject.SetActive(mode == PopupMode.INPROGRESS);
		node.Find("Completed").gameObject.SetActive(mode == PopupMode.COMPLETED);

		if (mode == PopupMode.COMPLETED)
		{
			// Shown for the daily level that completed the event: its result is taken in, as
			// DailyProgressPopup does for the others.
			DailyEventManager.GetInstance().LevelWin = false;
			DailyEventManager.GetInstance().LevelLost = false;
		}
	}

	public override void Start()
	{
		base.Start();
		buttonOK = node.Find("ButtonOK").GetComponent<Button>();
		buttonClose = node.Find("ButtonClose").GetComponent<Button>();
		buttonOK.SetText(Localization.res.OK.ToUpper());
		btnList.Add(buttonClose);
		btnList.Add(buttonOK);
		SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.DailyGatePopup);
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
		var messages = SceneStateManager.GetMessageDataListForThisDestination(MessageDefinition.DAILY_GATE_POPUP);
		if (messages != null && messages.Count > 0)
		{
			foreach (MessageData message in messages)
			{
				if (message.EventType == (int)SceneStateManager.SceneEvent.Close && !toDestroy)
				{
					Close();
				}
			}
			SceneStateManager.ClearMessageDataFromDestination(MessageDefinition.DAILY_GATE_POPUP);
		}
	}
}
