using System;
using System.Collections.Generic;
using UnityEngine;

namespace v1
{
	public class ServerDownPopup : BaseBigPopup
	{
		Button buttonClose;
		Button buttonOK;
		string message = String.Empty;
		
		tk2dTextMesh titleText = null;
		tk2dTextMesh objectiveText = null;
		
		void Start ()
		{
			node = transform.Find("TransformNode");
			buttonOK = node.Find("ButtonOK").gameObject.GetComponent<Button>();			
			
			buttonOK.SetText(Localization.res.Retry.ToUpper());
			
			Localization.setLocalizeText(node, "Title", Localization.res.ServerDownTitle.ToUpper());						
			Transform plank = node.Find("Plank").transform;

            Localization.setLocalizeText(plank, "Text", Localization.res.ServerDownBody.ToUpper());
			
			btnList.Add(buttonOK);
			toShow = true;
						
			// Marks the scene as the login failure state so that scene state messages reach this
			// popup.
			SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.LoginFailScene);
		}
		
		public override void Init(String param)
		{
			base.Init(param);
			message = param;
		}
		
		//override the base virtual function
		public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			if(toDestroy)
			{
			  return false;
			}
			if(buttonOK!=null && buttonOK.ProcessInput(pressed, hold, released, ray))
			{
				PopupManager.inst.DespawnPopup(this);
				return true;
			}
			// Unlike the score popup, input that misses the button is passed on.
			return false;
		}
		
		//Each popup class implements its own detect result method here
		protected override void CheckSceneStateMessage()
		{
			//Check if there is any message from the SceneStateManager. If there is, check if this popup monitor that message
			
			List<MessageData> msgDataList = SceneStateManager.GetMessageDataListForThisDestination(MessageDefinition.SERVERDOWN_POPUP); //Login
			if(msgDataList != null && msgDataList.Count>0)
			{
				foreach(MessageData item in msgDataList)
				{					
					// A Close event closes the popup and returns to the previous scene; other
					// events are dropped.
					if(item.EventType == (int)SceneStateManager.SceneEvent.Close)
					{
						PopupManager.inst.DespawnPopup(this);
						SceneStateManager.SwitchToPreviousScene();
					}
				}
				
				// Messages for this destination are cleared after each pass so they are not
				// handled again.
				SceneStateManager.ClearMessageDataFromDestination(MessageDefinition.SERVERDOWN_POPUP);
			}
		}
	}
}
