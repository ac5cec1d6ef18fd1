/*
 * Shows the player's score counting up next to a friend's score after the player beats it. Init
 * sets simulation mode, which Start reads, so Init must run first. Start localizes the texts and
 * starts MainSequence, which runs the indicator animation, the score counter and the text
 * animation on the inspector delays. Outside simulation mode the caller supplies the friend's data
 * and the player's target score through SetupFriendScore. Either button despawns the popup, which
 * then invokes OnCloseCallback.
 */
using System;
using System.Collections;
using UnityEngine;

namespace v1
{
	//Popup appears when user beat friend's score on stage area select scene
	public class ScorePassedPopup : BaseBigPopup
	{
		public Button buttonClose;
		
		public Button buttonOk;
		
		ServerFriendScoreDetail friendScoreData = null;
		
		int levelId;
		
		int userFinalScore=0;
		
		public Action OnCloseCallback;
		
		[SerializeField]
		private Transform userSprite;
		
		[SerializeField]
		private Transform friendSprite;
		
		[SerializeField]
		private Transform userNode;
		
		[SerializeField]
		private Transform friendNode;		
		
		[SerializeField]
		private tk2dTextMesh userScore;
		
		[SerializeField]
		private tk2dTextMesh friendScore;
		
		[SerializeField]
		private Animation indicatorAnimation;
		
		[SerializeField]
		private Animation textAnimation;
		
		[SerializeField]
		private float delayBeforeIndAnim;
		
		[SerializeField]
		private float delayBeforeShowText;
		
		[SerializeField]
		private float runningScoreDuration;
		
		bool simulationMode = false;		
		
		public override void Init(String param)
		{
			base.Init(param);
			// Only the exact string "simulation" turns the mode on; any other value, null
			// included, leaves it off.
			simulationMode = param == "simulation" ? true : false;
		}

		void Start ()
		{
			node = transform.Find("TransformNode");
			
			setupButtons();
			
			Localization.setLocalizeText(node, "Title", Localization.res.SOCIAL_BeatFriendTitle.ToUpper());
			Localization.setLocalizeText(textAnimation.transform, "Text", Localization.res.SOCIAL_BeatFriendBody.ToUpper());
			buttonOk.SetText(Localization.res.OK.ToUpper());
			
			// Simulation fills fixed values here because SetupFriendScore returns early in this
			// mode.
			if(simulationMode)
			{
				var data = new ServerFriendScoreDetail();
				data.score = 543210;
				SetupSimulatedFriendScore(data);
			}
			
			StartCoroutine(MainSequence());						
		}
		
		IEnumerator MainSequence()
		{
			
			yield return new WaitForSeconds(delayBeforeIndAnim);
			
			indicatorAnimation.Play();
			// The counter is not awaited, so the text animation starts delayBeforeShowText after
			// the indicator, whether or not counting has finished.
			StartCoroutine(RunningScoreCoroutine(runningScoreDuration));
			
			yield return new WaitForSeconds(delayBeforeShowText);
			
			textAnimation.Play();
			
			toShow = true;
		}
		
		public void StoreCurrentLevel(int levelId)
		{
			this.levelId = levelId;
		}
		
		private void setupButtons()
		{
			btnList.Add(buttonClose);
			btnList.Add(buttonOk);
		}
		
		/// <summary>
		/// scoreData must be non-null, since its score and facebookID are read directly; in
		/// simulation mode the data is ignored and nothing is stored.
		/// </summary>
		public void SetupFriendScore(ServerFriendScoreDetail scoreData)
		{
			if(simulationMode)
			{
				return;
			}
			
			friendScoreData = scoreData;
			
			loadPlayerPicture();
			loadFriendPicture(scoreData.facebookID);
			
			//Add number separator and commit
			friendScore.text = scoreData.score.ToString("N0", Localization.ci);
			friendScore.Commit();
			
			userScore.text = "0";
			userScore.Commit();
			
			// This is the counter's target, read on each frame by RunningScoreCoroutine, so if it
			// is set late the counter starts from zero.
			userFinalScore = GameSceeneManager.Score;
			
			//frame-player name
			if(ServerUserManager.inst!=null && !String.IsNullOrEmpty(ServerUserManager.inst.SocialName))
			{
				Localization.setLocalizeText(userNode, "Name", ServerUserManager.inst.SocialName.ToUpper(),false, 10);
			}
			else
			{
				Localization.setLocalizeText(userNode, "Name", "ME",false, 10);
			}
			
			//frame-friend name
			if(ServerUserManager.inst!=null && 
				ServerUserManager.inst.fbFriendList!=null &&
				scoreData!=null &&
				!String.IsNullOrEmpty(scoreData.facebookID) &&
				ServerUserManager.inst.fbFriendList.GetFriendById(scoreData.facebookID)!=null && 
				!String.IsNullOrEmpty(ServerUserManager.inst.fbFriendList.GetFriendById(scoreData.facebookID).Name))
			{
				Localization.setLocalizeText(friendNode, "Name", ServerUserManager.inst.fbFriendList.GetFriendById(scoreData.facebookID).Name.ToUpper(),false,10);
			}else{
				Localization.setLocalizeText(friendNode, "Name", "FRIEND",false,10);
			}
		}
		
		void SetupSimulatedFriendScore(ServerFriendScoreDetail scoreData)
		{
			friendScoreData = scoreData;
			//Add number separator and commit
			friendScore.text = scoreData.score.ToString("N0", Localization.ci);
			friendScore.Commit();
			
			userScore.text = "0";
			userScore.Commit();
			
			// This fixed target is above the simulated friend score of 543210, so the preview
			// shows the player passing the friend.
			userFinalScore = 700000;
		}
		
		IEnumerator RunningScoreCoroutine(float duration)
		{
			var score = 0f;
			var t = 0f;
			// t grows by deltaTime/duration each frame, so the loop lasts about duration seconds;
			// for example, a duration of 2 at 60 fps adds about 0.0083 per frame and takes about
			// 120 frames.
			while(t < 1)
			{
				score = MathUtils.EaseOutQuint(0, userFinalScore, t);
				userScore.text = Mathf.RoundToInt(score).ToString("N0", Localization.ci);
				userScore.Commit();
				
				t += Time.deltaTime / duration;
				
				yield return null;
			}
			
			// The loop exits before drawing t = 1, so the exact final score is written here.
			userScore.text = userFinalScore.ToString("N0", Localization.ci);
			userScore.Commit();
		}
		
		void loadFriendPicture(string facebookID)
		{
			if(ServerUserManager.inst != null && 
			   ServerUserManager.inst.fbFriendList != null) 
			{
				FacebookFriend friendPP = ServerUserManager.inst.fbFriendList.GetFriendById(facebookID);
				if(friendPP != null)
				{
					friendPP.LoadPicture(friendSprite);
				}
			}
		}
		
		void loadPlayerPicture()
		{
			Debug.LogWarning("=====LoadPlayerPicture Debug=====");
			Debug.LogWarning("ServerUserManager.inst : " + (ServerUserManager.inst != null));
			Debug.LogWarning("ServerUserManager.inst.fbUser : " + (ServerUserManager.inst != null && ServerUserManager.inst.fbUser != null));
			Debug.LogWarning("userSprite : " + (userSprite != null));
			Debug.LogWarning("=================================");
			
			if(ServerUserManager.inst != null && 
			   ServerUserManager.inst.fbUser != null && 
			   userSprite != null)
			{
				ServerUserManager.inst.fbUser.LoadPicture(userSprite);					
			}
		}		
		public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			if(toDestroy)
			{
			  return false;
			}
			
			if(buttonClose != null && buttonClose.ProcessInput(pressed, hold, released, ray))
			{
				DespawnPopup();
				return true;
			}
			
			if(buttonOk != null && buttonOk.ProcessInput(pressed, hold, released, ray))
			{
				DespawnPopup();
				return true;
			}
			// Any input is consumed while the popup is alive, even when no button is hit; false is
			// returned only once toDestroy is set.
			return true;
		}
		
		public override void DespawnPopup ()
		{
			base.DespawnPopup ();
			
			// The callback fires after the base despawn has run.
			if(OnCloseCallback!=null)
			{
				OnCloseCallback();
			}
		}
		
		//Each popup class implements its own detect result method here
		protected override void CheckSceneStateMessage()
		{
			
		}
	}
}
