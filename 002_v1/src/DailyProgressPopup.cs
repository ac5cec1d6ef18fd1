using UnityEngine;
using v1;

/// <summary>
/// The daily event's progress on the map after a daily level was won or lost. InitializePopup is
/// called right after the spawn: it shows the panel of the result ("Win" or "Lose") and takes the
/// result in, so the popup shows once per daily level. OK, Close and the back key close it.
/// </summary>
public class DailyProgressPopup : BaseBigPopup
{
	private bool levelWin;

	private Button buttonOK;

	private Button buttonClose;

	public bool LevelWin
	{
		get { return levelWin; }
	}

	public void InitializePopup(bool levelWin)
	{
		this.levelWin = levelWin;
		if (node == null)
		{
			node = transform.Find("TransformNode");
		}
		node.Find("Win").gameObject.SetActive(levelWin);
		node.Find("Lose").gameObject.SetActive(!levelWin);

		DailyEventManager.GetInstance().LevelWin = false;
		DailyEventManager.GetInstance().LevelLost = false;
	}

	public override void Start()
	{
		base.Start();
		buttonOK = node.Find("ButtonOK").GetComponent<Button>();
		buttonClose = node.Find("ButtonClose").GetComponent<Button>();
		buttonOK.SetText(Localization.res.OK.ToUpper());
		btnList.Add(buttonClose);
		btnList.Add(buttonOK);
		SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.DailyProgressPopup);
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
		var messages = SceneStateManager.GetMessageDataListForThisDestination(MessageDefinition.DAILY_PROGRESS_POPUP);
		if (messages != null && messages.Count > 0)
		{
			foreach (MessageData message in messages)
			{
				if (message.EventType == (int)SceneStateManager.SceneEvent.Close && !toDestroy)
				{
					Close();
				}
			}
			SceneStateManager.ClearMessageDataFromDestination(MessageDefinition.DAILY_PROGRESS_POPUP);
		}
	}
}
