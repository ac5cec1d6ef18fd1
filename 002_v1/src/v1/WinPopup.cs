/*
 * Fills the won-level summary from the current level data and the score, then waits for one of two
 * ways out: the Next button in ProcessInput or a Close message for the win summary read in
 * CheckSceneStateMessage. Both ways end in Close, which runs only once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// The summary of a level won, after DebriefMessagePopup: the score, the stars it earned and
	/// the level's best score. Next (or the back key) goes back to the map.
	/// </summary>
	public class WinPopup : BaseMediumPopup
	{
		private Button buttonNext;
		private bool closed;

		public override void Start()
		{
			base.Start();
			LevelData level = Main.inst.currentLevelData;
			int score = GameSceeneManager.Score;
			Localization.setLocalizeText(node, "Title", (Localization.res.Level + " " + level.id).ToUpper());
			Localization.setLocalizeText(node, "Text", Localization.res.DebriefingWin.ToUpper());
			Localization.setLocalizeText(node, "Score", Localization.res.Score.ToUpper() + " " + score.ToString("N0", Localization.ci));
			Localization.setLocalizeText(node, "HighScore", UserInfoManager.UserInfo.GetLevelHighScore(level.id).ToString("N0", Localization.ci));
			// A star shows when the score reaches its target. With targets 1000, 2000 and 3000 and
			// a score of 2500, Star1 and Star2 show and Star3 stays hidden, so scoreTarget needs
			// at least three entries.
			for (int i = 0; i < 3; i++)
			{
				node.Find("Star" + (i + 1)).gameObject.SetActive(score >= level.scoreTarget[i]);
			}
			node.Find("Bonus").gameObject.SetActive(param == "WinBonus");

			buttonNext = node.Find("ButtonNext").GetComponent<Button>();
			buttonNext.SetText(Localization.res.Next.ToUpper());
			btnList.Add(buttonNext);

			SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.WinPopupSummary);
		}

		public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			if (toDestroy)
			{
				return false;
			}
			if (buttonNext != null && buttonNext.ProcessInput(pressed, hold, released, ray))
			{
				Close();
				return true;
			}
			return false;
		}

		protected override void CheckSceneStateMessage()
		{
			List<MessageData> messageDataList = SceneStateManager.GetMessageDataListForThisDestination(MessageDefinition.WINSUMMARY_POPUP);
			if (messageDataList != null && messageDataList.Count > 0)
			{
				foreach (MessageData messageData in messageDataList)
				{
					if (messageData.EventType == (int)SceneStateManager.SceneEvent.Close)
					{
						Close();
					}
				}
				// The messages are cleared after they are handled so the same Close is not read
				// again on a later check.
				SceneStateManager.ClearMessageDataFromDestination(MessageDefinition.WINSUMMARY_POPUP);
			}
		}

		private void Close()
		{
			// If the button and a Close message both close the popup, this guard stops a second
			// despawn and a second load of the map.
			if (closed)
			{
				return;
			}
			closed = true;
			PopupManager.inst.DespawnPopup(this);
			SceneStateManager.IsLoading = false;
			SceneManager.inst.LoadScene("LevelSelect", true, true);
		}
	}
}
