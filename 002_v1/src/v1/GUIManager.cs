/*
 * Drives the in-game HUD for one level: objective counters, score and star gauge, move or time
 * gauge, the blender picture, booster buttons and the buy-more button. Start finds every HUD node
 * under fixed child paths, lays out the objective panel for the level's objective type and builds
 * looping colour transitions for the gauge bars. Update then reads score, constraint and target
 * counts from GameSceeneManager every frame while the game runs. ProcessInput routes taps to
 * boosters first, then to the pause and plus buttons. AddMore is the purchase callback handed to
 * the confirm popup, and PlayBonusGameConstraint animates the gauge refilling after a purchase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using v2;

namespace v1
{
	/// <summary>
	/// gui manager.
	/// handle top and bottom gui display, main source of information about in-game gui.
	/// </summary>
	public class GUIManager : MonoBehaviour
	{
		#region member variables
		public Transform noMovePrefab;

		/// <summary>
		/// The top GU.
		/// </summary>
		[HideInInspector]
		public Transform topGUI;
		/// <summary>
		/// The bottom GU.
		/// </summary>
		[HideInInspector]
		public Transform bottomGUI;

		/// <summary>
		/// Five stages per set when loaded from Resources; SetBlenderSprite picks one by a stage
		/// index derived from the remaining-constraint ratio, where index 0 is used when the ratio
		/// is lowest.
		/// </summary>
		public Transform[] blenderPrefabs;
		/// <summary>
		/// The ice blender prefabs.
		/// </summary>
		public Transform[] iceBlenderPrefabs;
        public Transform[] blendroidPrefabs;
        /// <summary>
        /// Reselected on every blender rebuild, either the regular sets or the blendroid sets,
        /// depending on the active promotion.
        /// </summary>
        private Transform[] currentBlenderPrefabs;
        private Transform[] currentIceBlenderPrefabs;
        public Transform[] iceBlendroidPrefabs;
        /// <summary>
        /// Refreshed from the promotion data on each blender rebuild, but only when a local Google
        /// time is available; otherwise the previous value is kept.
        /// </summary>
        private PromotionEvent currentPromotion;

        /// <summary>
        /// The blinking bar color.
        /// </summary>
        public Color blinkingBarColor;

		/// <summary>
		/// The pause button.
		/// </summary>
		[HideInInspector]
		public Button buttonPause;

		/// <summary>
		/// The fail button.
		/// </summary>
		[HideInInspector]
		public Button failButton;

		/// <summary>
		/// The success button.
		/// </summary>
		[HideInInspector]
		public Button successButton;

		/// <summary>
		/// The plus button.
		/// </summary>
		[HideInInspector]
		public Button plusButton;

		[HideInInspector]
		public Button blendroidButton;

		private tk2dTextMesh scoreText;

		private tk2dTextMesh timerText;

		private Transition noMoveTrans;
		/// <summary>
		/// Determines if <see cref="T:v1.GUIManager"/> is inited.
		/// </summary>
		private bool isInited = false;

		/// <summary>
		/// Set by PlayNoMove; Update then pushes one UNPAUSE message once noMoveTrans is null and
		/// clears the flag, so each PlayNoMove yields a single unpause.
		/// </summary>
		private bool isPlayingReset = false;

		private BoardManager boardManager;

		private tk2dSlicedSprite timeBar;

		private tk2dSprite scoreBar;

		private bool timeTick;

		/// <summary>
		/// Starts at 0 and is compared with the freshly computed stage, so the blender is rebuilt
		/// only when the stage or the ice flag changes.
		/// </summary>
		private int blenderStatus;

		public bool IsBoosterAimReady = true;

		/// <summary>
		/// Set from outside; whenever it differs from isIceBlender, the next SetBlenderSprite
		/// rebuilds the blender using the ice prefab set.
		/// </summary>
		public bool SwitchIceBlender { get; set; }
		private bool isIceBlender = false;

		/// <summary>
		/// Lowest move count seen so far, seeded with objConfig on move-limit levels;
		/// CheckBlinkingBarByMove blinks the bar only when the count drops below it.
		/// </summary>
		private int currentMove;

		/// <summary>
		/// One text per objective slot; only slot 0 is filled for jelly and boss levels, and slots
		/// up to targetNumber.Count for cube, drop and chain-link levels.
		/// </summary>
		private tk2dTextMesh[] targetText = new tk2dTextMesh[3];

		/// <summary>
		/// Colour transition on the move/time bar that flashes blinkingBarColor and then returns to
		/// white, once per new low move count.
		/// </summary>
		private Transition bar;

		/// <summary>
		/// Overlay on the time bar that pulses in alpha while the blender is at stage 0, and that
		/// PlayBonusGameConstraint uses as the yellow refill strip.
		/// </summary>
		private Transition barWhite;

		private Transition plusWhite;

		private GameObject plusWhiteObject;

		private tk2dSprite rankStar1;

		private tk2dSprite rankStar2;

		private tk2dSprite rankStar3;

		/// <summary>
		/// Displayed fill of the time/move bar from 0 to 1. It climbs by 0.01 per frame toward the
		/// real ratio and drops to it at once, so starting at 0.9 with a full ratio takes 10 frames
		/// to fill.
		/// </summary>
		private float lastBarpercent = 0.9f;

		/// <summary>
		/// The four in-game booster buttons in panel order 1 to 4, filled in Start.
		/// </summary>
		private List<BoosterInGameButton> boosters;

		/// <summary>
		/// Raised with the amount added (5 or 60) after a successful purchase in AddMore.
		/// </summary>
		public event Action<int> PurchaseAdditionalConstraint;
		#endregion

		#region instances
		/// <summary>
		/// The inst.
		/// </summary>
		public static GUIManager inst;
		#endregion

		#region target sprite
		private Transform sparkle;

		private tk2dAnimatedSprite sparkleAnim;

		/// <summary>
		/// Glow animations for Objective1..3, assigned only on cube, drop and chain-link levels;
		/// PlayGlowingObjective indexes into them.
		/// </summary>
		private Animation[] objAnims = new Animation[3] {
		null,
		null,
		null
	}
	;
		#endregion

		/// <summary>
		/// True while PlayBonusGameConstraint runs; Update then leaves the timer text and sparkle
		/// alone so the bonus count-up is not overwritten.
		/// </summary>
		private bool isPlayingBonus;

		/// <summary>
		/// Set to false in Start, so every isWeb ternary in this class takes its second, non-web
		/// layout value.
		/// </summary>
		private bool isWeb;

		/// <summary>
		/// Start this instance.
		/// </summary>
		void Start()
		{
			// The static instance is published before anything else so other components can reach
			// this HUD once Start has run.
			inst = this;
			loadBlenderPrefabs();

            // Every HUD lookup below depends on these exact child names; a renamed node makes Find
            // return null and the following calls throw.
            topGUI = transform.Find("TopGUI_InGame").Find("Anim");
			bottomGUI = transform.Find("BottomGUI").Find("Anim");

			isWeb = false;

			scoreBar = bottomGUI.Find("Gauge2").Find("Bar").GetComponent<tk2dSprite>();
			float barWidth = 225f;

			var topG = this.transform.Find("TopGUI_InGame");
			// Places the top HUD root at the screen's top edge in app-scaled units, with a small
			// offset that also scales with APP_SCALE.
			topG.position = new Vector3(topG.position.x, Screen.height / Main.APP_SCALE + (10f * Main.APP_SCALE), topG.position.z);

			scoreText = bottomGUI.Find("Gauge2").Find("Text").GetComponent<tk2dTextMesh>();

			timerText = bottomGUI.Find("Gauge1").Find("Text").GetComponent<tk2dTextMesh>();
			timeBar = bottomGUI.Find("Gauge1").Find("Bar").GetComponent<tk2dSlicedSprite>();

			sparkle = bottomGUI.Find("Gauge1").Find("SparkleNode");
			sparkleAnim = sparkle.Find("Sparkle").GetComponent<tk2dAnimatedSprite>();

			buttonPause = bottomGUI.Find("ButtonPause").GetComponent<Button>();

			plusButton = bottomGUI.Find("ButtonPlus").GetComponent<Button>();

			if (GameSceeneManager.hasScoreMultiplier) {
				scoreMultiplier ();
			}
			bar = bottomGUI.Find("Gauge1").Find("Bar").GetComponent<Transition>();
			barWhite = bottomGUI.Find("Gauge1").Find("BarWhite").GetComponent<Transition>();

			// The first gauge is titled "Move" on move-limit levels and "Time Remain" on every
			// other constraint.
			string gauge1Name = Main.inst.currentLevelData.constraint == LevelData.CONSTRAINT.MoveLimit ? Localization.res.Move.ToUpper() : Localization.res.TimeRemain.ToUpper();
			Localization.setLocalizeText(bottomGUI.Find("Gauge1"), "Title", gauge1Name);

			// Score levels show the larger of the first score target and the current high score;
			// for example, target 5000 and high score 8000 display 8,000.
			if (Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.ReachScore) {
				var scoreObjectiveText = topGUI.Find("ScoreDisplay").Find("Text").GetComponent<tk2dTextMesh>();
				int score = Main.inst.currentLevelData.scoreTarget [0] < GameSceeneManager.CurrentHiScore ? GameSceeneManager.CurrentHiScore : Main.inst.currentLevelData.scoreTarget [0];
				scoreObjectiveText.text = score.ToString("N0", Localization.ci);
				scoreObjectiveText.Commit ();

				Transform topTargetBoard = topGUI.Find ("ObjectiveDisplay");
				// Panels are hidden by moving them 1000 units away rather than by deactivating
				// them.
				topTargetBoard.Translate (1000, 1000, 1000);
			} else if (Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.ReachJelly || Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.DefeatBoss) {
				Transform topTargetBoard = topGUI.Find ("ScoreDisplay");
				topTargetBoard.Translate (1000, 1000, 1000);

				Transform topTargetBoardObj = topGUI.Find ("ObjectiveDisplay");
				topTargetBoardObj.Find ("Objective1").Translate (1000, 1000, 1000);
				topTargetBoardObj.Find ("Objective2").Translate (1000, 1000, 1000);
				topTargetBoardObj.Find ("Objective3").Translate (1000, 1000, 1000);

				tk2dAnimatedSprite topTargetCubeSprite = topTargetBoardObj.Find ("ObjectiveGeneric").Find ("Anim/Sprite").GetComponent<tk2dAnimatedSprite> ();
				if (Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.ReachJelly) {
					topTargetCubeSprite.Play ("sand");
				} else {
					topTargetCubeSprite.Play (Main.inst.currentLevelData.targetType [0].ToString ());
				}

				targetText [0] = topTargetBoardObj.Find ("ObjectiveGeneric").Find ("Text").GetComponent<tk2dTextMesh> ();
			} else if (Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.DestroyCube || Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.DropToBottom || Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.ChainLink) {
				Transform topTargetBoard = topGUI.Find ("ObjectiveDisplay");
				Transform scoreObjectiveText = topGUI.Find ("ScoreDisplay");
				scoreObjectiveText.Translate (1000, 1000, 1000);

				tk2dAnimatedSprite topTargetCubeSprite = topTargetBoard.Find ("Objective1").Find ("Anim/Sprite").GetComponent<tk2dAnimatedSprite> ();
				topTargetBoard.Find ("ObjectiveGeneric").Translate (1000, 1000, 1000);

				for (int i = 0; i < Main.inst.currentLevelData.targetNumber.Count; i++) {
					var board = topTargetBoard.Find ("Objective" + (i + 1));
					topTargetCubeSprite = board.Find ("Anim/Sprite").GetComponent<tk2dAnimatedSprite> ();
					if (Main.inst.currentLevelData.objective != LevelData.OBJECTIVE.ChainLink) {
						topTargetCubeSprite.Play (Main.inst.currentLevelData.targetType [i].ToString ());
					} else {
						topTargetCubeSprite.Play (GameSceeneManager.ChainLinkObjectiveSprite);
						var numberSprite = board.transform.Find ("NumberSprite");
						numberSprite.gameObject.SetActive (true);
						board.transform.Find ("bg").gameObject.SetActive (true);

						var numberSpriteMesh = numberSprite.GetComponent<tk2dTextMesh> ();
						numberSpriteMesh.text = Main.inst.currentLevelData.chainLinkNumber [i].ToString();
						numberSpriteMesh.Commit ();
					}

					targetText [i] = board.Find ("Text").GetComponent<tk2dTextMesh> ();
				}

				// Slot layout by target count: one slot is centred, two sit at x -30 and 30, and
				// three at -50, 0 and 50. Unused slots are moved away; a count above 3 would fail
				// on the missing Objective4 lookup first.
				if (Main.inst.currentLevelData.targetNumber.Count == 1) {
					topTargetBoard.Find ("Objective1").localPosition = new Vector3 (0, 0, 0);
					topTargetBoard.Find ("Objective2").Translate (1000, 1000, 1000);
					topTargetBoard.Find ("Objective3").Translate (1000, 1000, 1000);
				} else if (Main.inst.currentLevelData.targetNumber.Count == 2) {
					topTargetBoard.Find ("Objective1").localPosition = isWeb ? new Vector3 (0, 20, 0) : new Vector3 (-30, 0, 0);
					topTargetBoard.Find ("Objective2").localPosition = isWeb ? new Vector3 (0, -20, 0) : new Vector3 (30, 0, 0);
					topTargetBoard.Find ("Objective3").Translate (1000, 1000, 1000);
				} else if (Main.inst.currentLevelData.targetNumber.Count == 3) {
					topTargetBoard.Find ("Objective1").localPosition = isWeb ? new Vector3 (0, 40, 0) : new Vector3 (-50, 0, 0);
					topTargetBoard.Find ("Objective2").localPosition = new Vector3 (0, 0, 0);
					topTargetBoard.Find ("Objective3").localPosition = isWeb ? new Vector3 (0, -40, 0) : new Vector3 (50, 0, 0);
				}

				objAnims [0] = topTargetBoard.Find ("Objective1").GetComponent<Animation> ();
				objAnims [1] = topTargetBoard.Find ("Objective2").GetComponent<Animation> ();
				objAnims [2] = topTargetBoard.Find ("Objective3").GetComponent<Animation> ();
			}

			// Seeds the lowest-seen move count so the first move taken makes the bar blink.
			if (Main.inst.currentLevelData.constraint == LevelData.CONSTRAINT.MoveLimit) {
				currentMove = Main.inst.currentLevelData.objConfig;
			}

			rankStar1 = bottomGUI.Find("Gauge2").Find("RankStar1").GetComponent<tk2dSprite>();

			// Star markers sit along the 225-unit bar in proportion to the third target. With
			// targets 1000, 2000 and 4000, star 1 sits at x 56.25 and star 2 at 112.5, while star
			// 3 keeps its scene position.
			float withRatio = (float)Main.inst.currentLevelData.scoreTarget[0] / Main.inst.currentLevelData.scoreTarget[2];

			rankStar1.transform.localPosition = new Vector3(withRatio * barWidth, rankStar1.transform.localPosition.y, rankStar1.transform.localPosition.z);

			rankStar2 = bottomGUI.Find("Gauge2").Find("RankStar2").GetComponent<tk2dSprite>();

			float withRatio2 = (float)Main.inst.currentLevelData.scoreTarget[1] / Main.inst.currentLevelData.scoreTarget[2];

			rankStar2.transform.localPosition = new Vector3(withRatio2 * barWidth, rankStar2.transform.localPosition.y, rankStar2.transform.localPosition.z);

			// Stars 2 and 3 copy star 1's initial colour; Update later turns each one white once
			// its score target is reached.
			rankStar2.color = rankStar1.color;

			rankStar3 = bottomGUI.Find("Gauge2").Find("RankStar3").GetComponent<tk2dSprite>();
			rankStar3.color = rankStar1.color;

			if (isWeb) {
				scoreBar.GetComponent<tk2dSlicedSprite> ().dimensions = new Vector2 (20f, 40f);
			} else {
				// In the non-web layout the score bar fills by sliding from x -225 toward 0
				// instead of being resized.
				scoreBar.transform.localPosition = new Vector3 (-barWidth, scoreBar.transform.localPosition.y, scoreBar.transform.localPosition.z);
			}

			// The blink is a two-node chain: start tints to blinkingBarColor in 0.2 s, then hands
			// over once to end, which fades back to white. Nothing links back, so each
			// ActivateNode("start") gives a single flash.
			bar.Reset ();
			TransitionNode start = bar.AddNode ("start");
			start.target = blinkingBarColor;
			start.type = TRANS_TYPE.COLOR;
			start.startTime = 0f;
			start.duration = 0.2f;
			start.active = false;

			TransitionNode end = bar.AddNode ("end");
			end.target = new Vector4 (1f, 1f, 1f, 1f);

			end.type = TRANS_TYPE.COLOR;
			end.startTime = 0.5f;
			end.duration = 0.5f;
			end.active = false;

			start.targetNodes = new List<TargetNode> ();
			start.targetNodes.Add (new TargetNode () {node = end, loop = 1, resetLoop =false, tag = "end"});
			bar.CommitNode (start);
			bar.CommitNode (end);


			// The white overlay alternates between its own colour at alpha 0.68 and its original
			// colour. Each node targets the other, which makes the pulse repeat until
			// DeactivateAllNodes is called.
			barWhite.Reset ();
			TransitionNode start1 = barWhite.AddNode ("start");
			Vector4 orginalColor = barWhite.GetComponent<tk2dSlicedSprite> ().color;
			var orginalColor1 = new Vector4 (orginalColor.x, orginalColor.y, orginalColor.z, 0.68f);
			start1.target = orginalColor1;
			start1.type = TRANS_TYPE.COLOR;
			start1.startTime = 0f;
			start1.duration = 0.2f;
			start1.active = false;

			TransitionNode end1 = barWhite.AddNode ("end");
			end1.target = orginalColor;
			end1.type = TRANS_TYPE.COLOR;
			end1.startTime = 0f;
			end1.duration = 0.2f;
			end1.active = false;

			start1.targetNodes = new List<TargetNode> ();
			start1.targetNodes.Add (new TargetNode () {node = end1, loop = 1, resetLoop =false, tag = "end"});
			end1.targetNodes = new List<TargetNode> ();
			end1.targetNodes.Add (new TargetNode () {node = start1, loop = 1, resetLoop = false, tag = "start"});
			barWhite.CommitNode (start1);
			barWhite.CommitNode (end1);

			if (barWhite.isActive) {
				barWhite.DeactivateAllNodes ();
			}


			// The plus button's white highlight reuses the same two colours and the same start/end
			// loop as barWhite, and it is started and stopped alongside it.
			plusWhite = bottomGUI.Find ("ButtonPlus").Find ("Anim").Find ("white_plus").GetComponent<Transition> ();
			plusWhite.Reset ();
			plusWhiteObject = bottomGUI.Find ("ButtonPlus").Find ("Anim").Find ("white_plus").gameObject;

			TransitionNode start2 = plusWhite.AddNode ("start");
			start2.target = orginalColor1;
			start2.type = TRANS_TYPE.COLOR;
			start2.startTime = 0f;
			start2.duration = 0.2f;
			start2.active = false;

			TransitionNode end2 = plusWhite.AddNode ("end");
			end2.target = orginalColor;
			end2.type = TRANS_TYPE.COLOR;
			end2.startTime = 0f;
			end2.duration = 0.2f;
			end2.active = false;

			start2.targetNodes = new List<TargetNode> ();
			start2.targetNodes.Add (new TargetNode () {node = end2, loop = 1, resetLoop =false, tag = "end"});
			end2.targetNodes = new List<TargetNode> ();
			end2.targetNodes.Add (new TargetNode () {node = start2, loop = 1, resetLoop = false, tag = "start"});
			plusWhite.CommitNode (start2);
			plusWhite.CommitNode (end2);

			if (plusWhite.isActive) {
				plusWhite.DeactivateAllNodes ();
			}

			// Panels 1 to 4 are set up from the booster list in order, so GetAvailableBooster must
			// return at least four entries for this objective and constraint.
			boosters = new List<BoosterInGameButton>();
			LevelData levelData = Main.inst.currentLevelData;
			var allBooster = BoosterManager.inst.GetAvailableBooster(levelData.objective, levelData.constraint, BoosterUsageTypeDef.InGame);
			for (var i = 1; i <= 4; i++) {
				BoosterInGameButton booster = topGUI.Find("BoosterPanel" + i).Find("Button").GetComponent<BoosterInGameButton>();
				boosters.Add(booster);
				booster.Setup(allBooster[i - 1]);
			}

			Localization.setLocalizeText(topGUI.Find("ScoreDisplay"), "Title", "-" + Localization.res.Target.ToUpper() + "-");

			string gauge2name = Localization.res.Score.ToUpper();
			Localization.setLocalizeText(bottomGUI.Find("Gauge2"), "Title", gauge2name);
		}

		/// <summary>
		/// Sets the board manager.
		/// </summary>
		/// <param name="bm">Board manager.</param>
		public void AddBoardManager(BoardManager bm)
		{
			this.boardManager = bm;
		}

		// Update is called once per frame
		void Update()
		{
			// Nothing in the HUD is refreshed while the game is not running, which freezes the
			// gauges during pause.
			if (GameSceeneManager.IsRunning) {

				if (scoreText != null) {
					scoreText.text = GameSceeneManager.Score.ToString("N0", Localization.ci);
					scoreText.Commit();
                    
					// Score fill is the score relative to the top target, capped at 1; for
					// example, 3000 out of 4000 puts the bar at x -225 + 168.75 = -56.25.
					float ratioScore = (float)GameSceeneManager.Score / Main.inst.currentLevelData.scoreTarget[2];
					if (ratioScore > 1) {
						ratioScore = 1;
					}
					if (isWeb) {
						scoreBar.GetComponent<tk2dSlicedSprite> ().dimensions = new Vector2 (20f + ratioScore * 160, 40f);
					} else {
						scoreBar.transform.localPosition = new Vector3 (-225f + 225 * ratioScore, scoreBar.transform.localPosition.y, scoreBar.transform.localPosition.z);
					}
                    
					// The colour check makes each star's burst effect play only once, on the first
					// frame its target is met.
					if (GameSceeneManager.Score >= Main.inst.currentLevelData.scoreTarget[0] && rankStar1.color != Color.white) {
						rankStar1.color = Color.white;
						SFXManager.inst.PlayParticleFX (PARTICLE_FX_TYPE.STAR_BRUST_MINI, rankStar1.transform.position);
					}
					if (GameSceeneManager.Score >= Main.inst.currentLevelData.scoreTarget[1] && rankStar2.color != Color.white) {
						rankStar2.color = Color.white;
						SFXManager.inst.PlayParticleFX (PARTICLE_FX_TYPE.STAR_BRUST_MINI, rankStar2.transform.position);
					}
					if (GameSceeneManager.Score >= Main.inst.currentLevelData.scoreTarget[2] && rankStar3.color != Color.white) {
						rankStar3.color = Color.white;
						SFXManager.inst.PlayParticleFX (PARTICLE_FX_TYPE.STAR_BRUST_MINI, rankStar3.transform.position);
					}
				}

				if (timerText != null) {
					float timeRatio = 1f;

					// Ratio of the remaining constraint to the level's configured amount. It can
					// exceed 1 after a purchase and is capped at 1 further down.
					timeRatio = GameSceeneManager.GameConstraint / Main.inst.currentLevelData.objConfig;

					if (Main.inst.currentLevelData.constraint == LevelData.CONSTRAINT.TimeAttack && GameSceeneManager.GameConstraint != 0f) {   // time countdown			
						// The clock follows the animated bar rather than the real value, so it
						// counts along with the fill; for example, a fill of 0.5 with objConfig
						// 120 shows 01:00. Once bought time pushes the constraint above objConfig,
						// the real value is shown.
						float timer = Mathf.Ceil(lastBarpercent * Main.inst.currentLevelData.objConfig);
						if (GameSceeneManager.GameConstraint > Main.inst.currentLevelData.objConfig) {
							timer = Mathf.Ceil(GameSceeneManager.GameConstraint);
						}

						if (timer <= 0f) {
							timer = 0f;
						}

						float min = timer / 60f;
						if (!isPlayingBonus) {
							timerText.text = string.Format("{0:00}:{1:00}", (int)min, (int)(timer % 60f));
							timerText.Commit();
						}

						// The tick sound plays once when the clock reaches 5 seconds or less, and
						// is armed again only if the clock goes back above 5.
						if (timer <= 5 && !timeTick) {
							timeTick = true;
							AudioManager.inst.PlayGUISfx(GUI_SFX.TIMETICK, 0f);
						} else if (timeTick && timer > 5) {
							timeTick = false;
						}
                        
					} else if (Main.inst.currentLevelData.constraint == LevelData.CONSTRAINT.MoveLimit) {   // move counter

						int newMove = (int)GameSceeneManager.GameConstraint;
						if (!isPlayingBonus) {
							// The real move count is shown once the bar has caught up or the count
							// exceeds the configured amount; until then it is derived from the
							// animated fill, so the number drifts along with the bar.
							if (newMove > Main.inst.currentLevelData.objConfig || lastBarpercent == timeRatio) {
								timerText.text = Mathf.Ceil(GameSceeneManager.GameConstraint).ToString();
							} else {
								timerText.text = Mathf.Floor(lastBarpercent * Main.inst.currentLevelData.objConfig).ToString();
							}
							timerText.Commit();
						}

						CheckBlinkingBarByMove(newMove);

					}

					//store changes
					if (timeRatio > 1) {
						timeRatio = 1;
					}
					// Rising ratios animate with the sparkle at 0.01 per frame; falling ratios
					// snap down at once.
					if (lastBarpercent < timeRatio) {
						if (!sparkleAnim.IsPlaying("noloop")) {
							sparkleAnim.Play("noloop");
						}
						lastBarpercent += 0.01f;
					} else {
						lastBarpercent = timeRatio;
					}

					// Non-web bar width is 20 plus 210 times the fill, so an empty bar is 20 wide
					// and a full one is 230.
					timeBar.dimensions = isWeb ? new Vector2(50f + 110f * lastBarpercent, timeBar.dimensions.y) : new Vector2(20f + 210f * lastBarpercent, timeBar.dimensions.y);

					if (!isPlayingBonus) {
						sparkle.localPosition = new Vector3(isWeb ? 97f * lastBarpercent : 200f * lastBarpercent, isWeb ? timeBar.dimensions.y - 32f : timeBar.dimensions.y - 50f, -9f);
						barWhite.GetComponent<tk2dSlicedSprite>().dimensions = timeBar.dimensions;
					}

					// The blender stage uses the real capped ratio, not the animated fill.
					SetBlenderSprite(timeRatio);
				}

				if (Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.ReachJelly) {
					// Jelly progress shows cleared over total, computed as max minus what remains.
					targetText[0].text = (GameSceeneManager.JellyMaxCount - GameSceeneManager.JellyCount) + "/" + GameSceeneManager.JellyMaxCount;
					targetText[0].Commit();
				} else if (Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.DestroyCube || Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.DropToBottom) {
					if (GameSceeneManager.GameTarget.Count > 0) {
						for (int i = 0; i < GameSceeneManager.GameTarget.Count; i++) {
							// Shows how many of each target remain, one text per entry in
							// GameTarget.
							targetText [i].text = "" + (Main.inst.currentLevelData.targetNumber [i] - GameSceeneManager.GameTarget [i]);
							targetText[i].Commit();
						}
					}
				}else if(Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.ChainLink)
				{
					if (GameSceeneManager.GameTarget.Count > 0) {
						for (int i = 0; i < GameSceeneManager.GameTarget.Count; i++) {
							targetText [i].text = "" + (Main.inst.currentLevelData.targetNumber [i] - GameSceeneManager.GameTarget [i]);
							targetText[i].Commit();
						}
					}
				} else if (Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.DefeatBoss) {
					// Boss progress reads 1/1 only when the first target count equals its required
					// number, and 0/1 otherwise.
					targetText[0].text = "" + (Convert.ToInt32(GameSceeneManager.GameTarget[0] == Main.inst.currentLevelData.targetNumber[0])) + "/1";
					targetText[0].Commit();
				} else {
					if (GameSceeneManager.GameTarget.Count > 0) {
						targetText [0].text = "" + GameSceeneManager.GameTarget [0] + "/" + Main.inst.currentLevelData.targetNumber [0];
						targetText [0].Commit ();
					}
				}

				// Waits for the no-move display to be gone before unpausing the game.
				if (isPlayingReset && noMoveTrans == null) {
					MessageData messageData = new MessageData();
					messageData.To = (int)SCENE_TYPE.GAME;
					messageData.From = (int)SCENE_TYPE.GAME;
					messageData.EventType = (int)GAME_EVENT.UNPAUSE;
					SceneManager.inst.PushMessageData(messageData);
					isPlayingReset = false;
				}
			}
		}

		public void PlayNoMove()
		{
			// The flag is set before the popup spawns so Update's unpause check can pick it up.
			isPlayingReset = true;
			PopupManager.inst.SpawnPopup(POPUP_TYPE.NoMoveMessagePopup, string.Empty);
		}

		/// <summary>
		/// Passed to the confirm popup as its callback with the booster name. A purchase runs only
		/// if the name matches and gold covers the cost: it spends gold, reports and saves, adds to
		/// GameConstraint and raises PurchaseAdditionalConstraint. The game is resumed whether or
		/// not anything was bought.
		/// </summary>
		public void AddMore(string boosterType)
		{
			if (boosterType.Equals(BoosterTypeDef.FiveMoreMoveInGame.ToString())) {
				Booster booster = BoosterManager.inst.GetBooster(BoosterTypeDef.FiveMoreMoveInGame);
				if (UserInfoManager.UserInfo.gold >= booster.Cost) {
					MainLoader.Instance.Wallet.SpendGold(booster.Cost, booster.BoosterType.ToString(), Wallet.GoldChangeReason.DefaultSpend);
					ItemTransactionReporter.GetInstance().ReportItemTransaction<string>(ItemTransactionReporter.ItemType.InGameBooster, "fiveMoreMove", booster.Cost);
					UserInfoManager.Save();
					GameSceeneManager.boardManager.GameConstraint += 5f;
					BoosterManager.inst.GetBoosterAnalyticEvent(BoosterTypeDef.FiveMoreMove, JCCustomEvents.BoosterFromScreenType.INGAME, Main.inst.currentLevelData);

					if (PurchaseAdditionalConstraint != null) {
						PurchaseAdditionalConstraint(5);
					}

					// The refill animation runs only when the new total exceeds the configured
					// amount, which is the case where the bar was already capped.
					if (GameSceeneManager.boardManager.GameConstraint > Main.inst.currentLevelData.objConfig) {
						StartCoroutine(PlayBonusGameConstraint(5));
					}
					JuiceCubesAnalytic.GetInstance().AddMovesAction(JuiceCubesAnalytic.FromScreen.GameScreen,Main.inst.currentLevelData.id, false);
				}
			}
			if (boosterType.Equals(BoosterTypeDef.TenMoreSecond.ToString())) {
				Booster booster = BoosterManager.inst.GetBooster(BoosterTypeDef.TenMoreSecond);
				if (UserInfoManager.UserInfo.gold >= booster.Cost) {
					MainLoader.Instance.Wallet.SpendGold(booster.Cost, booster.BoosterType.ToString(), Wallet.GoldChangeReason.DefaultSpend);
					ItemTransactionReporter.GetInstance().ReportItemTransaction<string>(ItemTransactionReporter.ItemType.InGameBooster, "tenMoreSecond", booster.Cost);
					UserInfoManager.Save();
					// This booster adds 60 to GameConstraint, and 60 is also what the event and
					// the refill animation receive.
					GameSceeneManager.boardManager.GameConstraint += 60f;
					BoosterManager.inst.GetBoosterAnalyticEvent(BoosterTypeDef.TenMoreSecond, JCCustomEvents.BoosterFromScreenType.INGAME, Main.inst.currentLevelData);

					if (PurchaseAdditionalConstraint != null) {
						PurchaseAdditionalConstraint(60);
					}

					if (GameSceeneManager.boardManager.GameConstraint > Main.inst.currentLevelData.objConfig) {
						StartCoroutine(PlayBonusGameConstraint(60));
					}

					JuiceCubesAnalytic.GetInstance().AddMovesAction(JuiceCubesAnalytic.FromScreen.GameScreen, Main.inst.currentLevelData.id, false);

				}
			}

			if (GameSceeneManager.inst != null) {
				GameSceeneManager.inst.Resume();
			}
		}

		public void UnSelectAllBooster() {
			foreach (var booster in boosters) {
				booster.SwitchButton(true);
			}
		}

		/// <summary>
		/// Returns true only when a booster consumed the input. Pause, plus and the debug keys act
		/// but still return false, so callers keep processing the same input.
		/// </summary>
		public bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			// While a tutorial is on, no HUD input is handled.
			if (TutorialManager.inst.IsOn()) {
				return false;
			}

			foreach (var booster in boosters) {
				if (booster != null) {
					if (booster.ProcessInput(pressed, hold, released, ray)) {
						booster.SwitchButton(false);
						return true;
					}
				}
			}

			// With an in-game booster armed, the pause and plus buttons are ignored so the next
			// tap reaches the board.
			if (BoosterManager.inst.IsAnyActiveInGameBooster()) {
				return false;
			}
            
			if (buttonPause.ProcessInput(pressed, hold, released, ray)) {
				UnSelectAllBooster();
				// The game is paused only if the popup manager allows the option popup now; the
				// buttons are deselected regardless.
				if (PopupManager.inst.CheckIsGameCanPause(POPUP_TYPE.OptionPopup)) {
					GameSceeneManager.inst.Pause();

					MessageData messageData1 = new MessageData();
					messageData1.To = (int)SCENE_TYPE.GAME;
					messageData1.From = (int)SCENE_TYPE.GAME;
					messageData1.EventType = (int)GAME_EVENT.PAUSE;
					SceneManager.inst.PushMessageData(messageData1);
				}
			}
			if (plusButton.ProcessInput(pressed, hold, released, ray)) {
				UnSelectAllBooster();
				if (PopupManager.inst.CheckIsGameCanPause(POPUP_TYPE.ConfirmBuyCharmPopup)) {
					GameSceeneManager.inst.Pause();
				}
				string boosterName;
				// The booster offered follows the constraint: move levels offer the move purchase,
				// and every other constraint offers the time purchase.
				if (Main.inst.currentLevelData.constraint == LevelData.CONSTRAINT.MoveLimit) {
					boosterName = BoosterTypeDef.FiveMoreMoveInGame.ToString();
					BoosterManager.inst.SelectBoosterAnalyticEvent(BoosterTypeDef.FiveMoreMove, JCCustomEvents.BoosterFromScreenType.INGAME, Main.inst.currentLevelData);
					JuiceCubesAnalytic.GetInstance().AddMovesAction(JuiceCubesAnalytic.FromScreen.GameScreen, Main.inst.currentLevelData.id, true);
				} else {
					boosterName = BoosterTypeDef.TenMoreSecond.ToString();
					BoosterManager.inst.SelectBoosterAnalyticEvent(BoosterTypeDef.TenMoreSecond, JCCustomEvents.BoosterFromScreenType.INGAME, Main.inst.currentLevelData);
					JuiceCubesAnalytic.GetInstance().AddMovesAction(JuiceCubesAnalytic.FromScreen.GameScreen, Main.inst.currentLevelData.id, true);
				}
				PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.ConfirmBuyCharmPopup, boosterName, AddMore);
			}

			//keypad shortcut
			if (Application.isEditor || Debug.isDebugBuild) {
				if (Input.GetKeyDown(KeyCode.W)) {
					MessageData messageData1 = new MessageData();
					messageData1.To = (int)SCENE_TYPE.GAME;
					messageData1.From = (int)SCENE_TYPE.GAME;
					messageData1.EventType = (int)GAME_EVENT.SUCCESS;
					SceneManager.inst.PushMessageData(messageData1);
				}
				if (Input.GetKeyDown(KeyCode.L)) {
					MessageData messageData2 = new MessageData();
					messageData2.To = (int)SCENE_TYPE.GAME;
					messageData2.From = (int)SCENE_TYPE.GAME;
					messageData2.EventType = (int)GAME_EVENT.FAIL;
					SceneManager.inst.PushMessageData(messageData2);
				}
				if (Input.GetKeyDown(KeyCode.R)) {
					MessageData messageData1 = new MessageData();
					messageData1.To = (int)SCENE_TYPE.GAME;
					messageData1.From = (int)SCENE_TYPE.GAME;
					messageData1.EventType = (int)GAME_EVENT.RESHUFFLE;
					SceneManager.inst.PushMessageData(messageData1);
					this.StartCoroutine(GameSceeneManager.boardManager.ShuffleCubesInBoard());
				}
			}
			return false;
		}

		/// <summary>
		/// Maps the ratio to a stage as (ratio - 0.01) / 0.2 truncated: 1.0 gives 4, 0.5 gives 2,
		/// and 0.2 or lower gives 0. The old sprite is replaced only when the stage or the ice flag
		/// changes. Stage 0 starts the white pulse on the bar and plus button, and any higher stage
		/// stops it and clears both colours.
		/// </summary>
		public void SetBlenderSprite(float percent)
		{
			int status = (int)((percent - 0.01f) / 0.2f);
			if (status > blenderPrefabs.Length - 1) {
				status = blenderPrefabs.Length - 1;
			}
			// isIceBlender is updated inside the branch, so a flag change triggers exactly one
			// rebuild.
			if (blenderStatus != status || SwitchIceBlender != isIceBlender) {
				isIceBlender = SwitchIceBlender;
				Transform anchor = bottomGUI.Find("Blender");		
				Transform sprite = anchor.Find("Sprite");
				if (sprite != null) {
					UnityEngine.Object.Destroy(sprite.gameObject);
				}

                if(GoogleTime.LocalGoogleTime != null){
                    currentPromotion = PromotionData.inst.GetPromotionEventByTime((System.DateTime)GoogleTime.LocalGoogleTime);
                }
                // The blendroid sets are used only while the current promotion is named XMas and
                // GoogleTime reports the country check as passed.
                if (currentPromotion != null && currentPromotion.EventName == "XMas" && GoogleTime.IsCountryPass)
                {
                    currentBlenderPrefabs = blendroidPrefabs;
                    currentIceBlenderPrefabs = iceBlendroidPrefabs;
                }
                else
                {
                    currentBlenderPrefabs = blenderPrefabs;
                    currentIceBlenderPrefabs = iceBlenderPrefabs;
                }

				if (SwitchIceBlender) {
					sprite = UnityEngine.Object.Instantiate<Transform>(currentIceBlenderPrefabs[status], anchor.position, Quaternion.identity);
				} else {
					sprite = UnityEngine.Object.Instantiate<Transform>(currentBlenderPrefabs[status], anchor.position, Quaternion.identity);
				}
				// The instance is named "Sprite" so the next rebuild can find it and destroy it.
				sprite.name = "Sprite";
				sprite.parent = anchor.transform;	
				sprite.localScale = (isWeb)? new Vector3(0.4f, 0.4f, 1f) : new Vector3(0.7f, 0.7f, 1f);
				blenderStatus = status;

				if (status == 0) {
					if (!barWhite.isActive) {
						barWhite.ActivateNode("start");
						plusWhite.ActivateNode("start");
						barWhite.isActive = true;
					}
				} else if (blenderStatus > 0) {
					barWhite.GetComponent<tk2dSlicedSprite> ().color = Vector4.zero;
					plusWhiteObject.GetComponent<tk2dSprite>().color = Vector4.zero;
					barWhite.DeactivateAllNodes();
					plusWhite.DeactivateAllNodes();
					barWhite.isActive = false;
				}

			}
		}

		/// <summary>
		/// The move count is passed in by Update each frame; only a new low triggers the one-shot
		/// flash.
		/// </summary>
		public void CheckBlinkingBarByMove(int move)
		{
			if (currentMove > move) {
				currentMove = move;
				bar.ActivateNode("start");	
			}
		}

		/// <summary>
		/// Animates a purchase: the yellow overlay grows by 0.03 per frame (34 frames to full)
		/// while the counter climbs from the old value to the new one. For example, with 5 bonus
		/// moves and 12 now, it counts from 7 to 12. The overlay alpha then drops by 0.1 per frame
		/// until it is 0 or less, and the plus button stays disabled for the whole run.
		/// </summary>
		public IEnumerator PlayBonusGameConstraint(int bonus)
		{
			if (plusButton != null) {
				plusButton.disabled = true;
			}
			isPlayingBonus = true;
			float whiteBarpercent = 0;
			float percent = 1;
			// The pre-purchase value is recovered by subtracting the bonus, since AddMore has
			// already added it to GameConstraint.
			int baseConstraint = (int)GameSceeneManager.GameConstraint - bonus;
            
			while (whiteBarpercent < percent) {
				if (!sparkleAnim.IsPlaying("noloop")) {
					sparkleAnim.Play("noloop");
				}

				whiteBarpercent += 0.03f;
				barWhite.GetComponent<tk2dSlicedSprite> ().color = new Color (1f, 1f, 0f, 0.5f);
				timeBar.dimensions = new Vector2(isWeb ? 50f + 110f * lastBarpercent : 20f + 210f * lastBarpercent, timeBar.dimensions.y);
				barWhite.GetComponent<tk2dSlicedSprite> ().dimensions = new Vector2(isWeb ? 50f + 110f * whiteBarpercent : 20f + 210f * whiteBarpercent, barWhite.GetComponent<tk2dSlicedSprite> ().dimensions.y);
				sparkle.localPosition = new Vector3(isWeb ? 97f * whiteBarpercent : 200f * whiteBarpercent, isWeb ? barWhite.GetComponent<tk2dSlicedSprite> ().dimensions.y - 32f : barWhite.GetComponent<tk2dSlicedSprite> ().dimensions.y - 50f, -9f);
				
				if (Main.inst.currentLevelData.constraint == LevelData.CONSTRAINT.MoveLimit) {
					timerText.text = Mathf.Floor(baseConstraint + whiteBarpercent * (GameSceeneManager.GameConstraint - baseConstraint)).ToString();
					timerText.Commit();
				} else if (Main.inst.currentLevelData.constraint == LevelData.CONSTRAINT.TimeAttack) {
					float timer = Mathf.Ceil(baseConstraint + whiteBarpercent * (GameSceeneManager.GameConstraint - baseConstraint));
					if (timer <= 0f) {
						timer = 0f;
					}

					float min = timer / 60f;
					timerText.text = string.Format("{0:00}:{1:00}", (int)min, (int)(timer % 60f));
					timerText.Commit();
				}

				yield return 0;
			}

			while (barWhite.GetComponent<tk2dSlicedSprite>().color.a > 0f)
			{
				Color color = barWhite.GetComponent<tk2dSlicedSprite>().color;
				color.a -= 0.1f;
				barWhite.GetComponent<tk2dSlicedSprite>().color = color;
				yield return 0;
			}

			isPlayingBonus = false;
			if (plusButton != null) {
				plusButton.disabled = false;
			}
		}

		/// <summary>
		/// Updates the booster amount.
		/// called when new booster is created or used up
		/// </summary>
		public void UpdateBoosterAmount()
		{
			foreach (var booster in boosters)
			{
				booster.UpdateAmount();
			}
		}

		/// <summary>
		/// Slot must be 0 to 2 and its animation must have been assigned in Start; stopping only
		/// restores the wrap mode, so the current cycle finishes on its own.
		/// </summary>
		public void PlayGlowingObjective(int slot, bool play)
		{
			if (play) {
				objAnims[slot].wrapMode = WrapMode.Loop;
				objAnims[slot].Play();
			} else {
				objAnims[slot].wrapMode = WrapMode.Default;
			}
		}

		/// <summary>
		/// The blender stages a scene sets in the editor; where it set none they are the
		/// placeholders "GameScreen/Blender0".."Blender4" (and IceBlender, Blendroid, IceBlendroid).
		/// </summary>
		private void loadBlenderPrefabs()
		{
			blenderPrefabs = blenderPrefabs ?? loadPrefabs("Blender");
			iceBlenderPrefabs = iceBlenderPrefabs ?? loadPrefabs("IceBlender");
			blendroidPrefabs = blendroidPrefabs ?? loadPrefabs("Blendroid");
			iceBlendroidPrefabs = iceBlendroidPrefabs ?? loadPrefabs("IceBlendroid");
		}

		/// <summary>
		/// Loads five prefabs as name plus index 0 to 4 from Resources; a missing asset leaves a
		/// null entry, which Instantiate would then receive.
		/// </summary>
		private static Transform[] loadPrefabs(string name)
		{
			var prefabs = new Transform[5];
			for (int i = 0; i < prefabs.Length; i++) {
				prefabs[i] = (Transform)Resources.Load("GameScreen/" + name + i, typeof(Transform));
			}
			return prefabs;
		}

		/// <summary>
		/// Runs from Start only when a score multiplier is active.
		/// </summary>
		private void scoreMultiplier()
		{
			bottomGUI.Find("ScoreMultiplier").gameObject.SetActive(true);
		}
	}
}
