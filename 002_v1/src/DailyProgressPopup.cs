using v1;

/// <summary>
/// The daily event's progress on the map after a daily level was won or lost. InitializePopup is
/// called right after the spawn: it shows the panel of the result ("Win" or "Lose") and takes the
/// result in, so the popup shows once per daily level. OK, Close and the back key close it.
/// </summary>
public class DailyProgressPopup : DailyEventPopup
{
	private bool levelWin;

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
		SetupButtons(SceneStateManager.SceneStateType.DailyProgressPopup, MessageDefinition.DAILY_PROGRESS_POPUP);
	}
}
