/*
 * Shows the reward amount passed as the spawn parameter, and either button sends the user to the
 * map scene. That scene is the current seasonal event's scene when the user is in an event with a
 * map, and otherwise LevelSelect. PopupManager calls Init right after instantiation, and Unity
 * runs Start later, so reward is already set when Start writes it into the text. A refresh message
 * for the campaign map popup destination also closes the popup and loads the map.
 */
using UnityEngine;
using System.Collections.Generic;

namespace v1
{
    public class RewardPopup : BaseBigPopup
    {
        Button buttonClose;
        Button buttonNext;
        tk2dTextMesh titleText;
        tk2dTextMesh detailText;
        tk2dTextMesh rewardText;
        
        string reward;

        void Start()
        {
            node = transform.Find("TransformNode");
            buttonClose = node.Find("ButtonClose").gameObject.GetComponent<Button>();
            buttonNext = node.Find("ButtonNext").gameObject.GetComponent<Button>();

            buttonNext.SetText(Localization.res.RewardButton.ToUpper());

            Localization.setLocalizeText(node, "Title", Localization.res.RewardTitle.ToUpperInvariant());
            // "[Level]" in the localized detail text is replaced with the user's current levelId.
            Localization.setLocalizeText(node, "Text", Localization.res.RewardDetail.Replace("[Level]", UserInfoManager.UserInfo.levelId.ToString()).ToUpperInvariant());
            rewardText = node.Find("NamePanel").Find("Plank").Find("RewardAmount").gameObject.GetComponent<tk2dTextMesh>();
            rewardText.text = reward;
            rewardText.Commit();


            btnList.Add(buttonClose);
            btnList.Add(buttonNext);
            
            toShow = true;

            // The scene state is reset before this popup's state is set as the current one.
            SceneStateManager.ResetSceneState();
            SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.RewardPopup);
        }

        public override void Init(string param)
        {
            base.Init(param);
            reward = param;


        }

        /// <summary>
        /// The buttons are null until Start has looked them up, so input before then is ignored; a
        /// popup that is already closing ignores input too.
        /// </summary>
        public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
        {
            if (toDestroy)
            {
                return false;
            }

            if (buttonClose != null && buttonClose.ProcessInput(pressed, hold, released, ray))
            {
                // Both buttons lead to the same scene, and neither one despawns the popup here.
                if (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent && SeasonalEventManager.GetInstance().HasMap)
                {
                    SceneManager.inst.LoadSceneWithDifferentBackground(SeasonalEventManager.GetInstance().CurrentSeasonalEvent.SceneName, SeasonalEventManager.GetInstance().CurrentSeasonalEvent.BackgroundPrefab, false);
                }
                else
                {
                    SceneManager.inst.LoadScene("LevelSelect");
                }
                
                return true;
            }
            else if (buttonNext != null && buttonNext.ProcessInput(pressed, hold, released, ray))
            {
                if (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent && SeasonalEventManager.GetInstance().HasMap)
                {
                    SceneManager.inst.LoadSceneWithDifferentBackground(SeasonalEventManager.GetInstance().CurrentSeasonalEvent.SceneName, SeasonalEventManager.GetInstance().CurrentSeasonalEvent.BackgroundPrefab, false);
                }
                else
                {
                    SceneManager.inst.LoadScene("LevelSelect");
                }

                return true;
            }
            return false;
        }

        protected override void CheckSceneStateMessage()
        {
            // Only RefreshCampaignMapData messages act; the popup is despawned before the scene
            // load starts.
            List<MessageData> messages = SceneStateManager.GetMessageDataListForThisDestination(SceneStateManager.List_SceneMessageDestinations.CampaignMapPopup);
            if (messages != null && messages.Count > 0)
            {
                foreach (var message in messages)
                {
                    if (message.EventType == SceneStateManager.RefreshCampaignMapData)
                    {
                        PopupManager.inst.DespawnPopup(this);

                        if (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent && SeasonalEventManager.GetInstance().HasMap)
                        {
                            SceneManager.inst.LoadSceneWithDifferentBackground(SeasonalEventManager.GetInstance().CurrentSeasonalEvent.SceneName, SeasonalEventManager.GetInstance().CurrentSeasonalEvent.BackgroundPrefab, false);
                        }
                        else
                        {
                            SceneManager.inst.LoadScene("LevelSelect");
                        }
                        // One refresh closes the popup and loads the map once.
                        break;
                    }
                }
                // Every message for this destination is cleared after the loop, including ones
                // that come after a refresh and ones with other event types.
                SceneStateManager.ClearMessageDataFromDestination(SceneStateManager.List_SceneMessageDestinations.CampaignMapPopup);
            }
        }
    }

}
