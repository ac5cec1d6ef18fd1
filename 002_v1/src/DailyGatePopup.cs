using v1;

/// <summary>
/// The daily event's gate on the map: the event in progress, or just completed. SetupPopup is
/// called right after the spawn and shows the panel of the mode ("InProgress" or "Completed").
/// OK, Close and the back key close it.
/// </summary>
public class DailyGatePopup : DailyEventPopup
{
	public enum PopupMode
	{
		INPROGRESS,
		COMPLETED,
	}

	private PopupMode mode;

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
		SetupButtons(SceneStateManager.SceneStateType.DailyGatePopup, MessageDefinition.DAILY_GATE_POPUP);
	}
}
