/*
 * Reads the current level once at Start to fill the title and objective text, then waits for
 * whichever comes first, the timer in Update or a tap release in ProcessInput. Both routes end in
 * Finish, which despawns the popup, shows the HUD and pushes the start message to the game scene.
 */
using UnityEngine;

namespace v1
{
	/// <summary>
	/// The level's objective, flown in over the board before play. After showDuration, or at a
	/// tap, it goes, slides the HUD in (GameSceeneManager.SetShowGUI) and starts the game (message
	/// To = 4, Ev = 6).
	/// </summary>
	public class BriefMessagePopup : BasePopup
	{
		public float showDuration = 2f;

		private float shownTime;
		/// <summary>
		/// Set by Finish so that the timer and a tap cannot both run it and push a second start
		/// message.
		/// </summary>
		private bool finished;

		public override void Start()
		{
			node = transform.Find("TransformNode");
			LevelData level = Main.inst.currentLevelData;
			Localization.setLocalizeText(node, "Title", (Localization.res.Level + " " + level.id).ToUpper());
			Localization.setLocalizeText(node, "Text", ObjectiveText(level).ToUpper());
			toShow = true;
		}

		public override void Update()
		{
			base.Update();
			if (!finished)
			{
				shownTime += Time.deltaTime;
				// With the default 2 seconds at 60 frames a second, this trips after about 120
				// frames.
				if (shownTime >= showDuration)
				{
					Finish();
				}
			}
		}

		public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			if (released && !finished)
			{
				Finish();
			}
			// Every call reports the input as handled, even after Finish.
			return true;
		}

		public static string ObjectiveText(LevelData level)
		{
			switch (level.objective)
			{
				case LevelData.OBJECTIVE.ReachScore:
					// A time-attack score level gets text without the target number.
					if (level.constraint == LevelData.CONSTRAINT.TimeAttack)
					{
						return Localization.res.InfoTimeScoreBriefing;
					}
					// The first score target is grouped by Localization.ci, e.g. 25000 as "25,000"
					// where commas group thousands.
					return string.Format(Localization.res.InfoMoveScoreBriefing, level.scoreTarget[0].ToString("N0", Localization.ci));
				case LevelData.OBJECTIVE.DestroyGel:
					return Localization.res.InfoSandBriefing;
				case LevelData.OBJECTIVE.DropToBottom:
					return Localization.res.InfoBringDownBriefing;
				case LevelData.OBJECTIVE.DestroyCube:
					return Localization.res.InfoOrderBriefing;
				case LevelData.OBJECTIVE.ChainLink:
					return Localization.res.InfoChainLinkBriefing;
				case LevelData.OBJECTIVE.DefeatBoss:
					return Localization.res.InfoBossBriefing;
				default:
					return "";
			}
		}

		private void Finish()
		{
			finished = true;
			PopupManager.inst.DespawnPopup(this);
			GameSceeneManager.inst.SetShowGUI(true);
			MessageData data = new MessageData();
			data.To = (int)SCENE_TYPE.GAME;
			data.From = MessageDefinition.POPUP_MANAGER;
			data.EventType = (int)GAMESCENEMANAGER_EVENT_TYPE.START;
			SceneManager.inst.PushMessageData(data);
		}
	}
}
