/*
 * On start, hides every marker child under heroPosRef and, while the seasonal event is unfinished,
 * moves the hero group to the marker for the last unlocked level. It then chooses animation states
 * for the hero, queen bee and bear from whether the intro has played, whether the event is
 * completed and the seasonal pass flag.
 */
using UnityEngine;

namespace v1 {
    public class SeasonalStoryObjectController : MonoBehaviour {

        [SerializeField] Transform heroGrp;
        [SerializeField] Transform heroPosRef;
        public Animation heroAnim;
        public Animation queenBeeAnim;
        public Animation bearAnim;

        // Start is called before the first frame update
        void Start() {
            // Markers act only as position references, so they are hidden before one is read.
            HideRefChildren();

            int currentLevel = v2.SeasonalProgressManager.GetInstance().GetLastUnlockedLevel();
            if (!SeasonalEventManager.GetInstance().IsCompleted) {
                /// Set hero position
                SetHeroPresetPos(currentLevel);
            }

            // Branches run in order: intro not yet played, then played but unfinished, then
            // completed.
            if (!v2.SeasonalProgressManager.GetInstance().IsIntroPlayed()) {
                heroAnim.Play("state1");
                queenBeeAnim.Play("State1");
                bearAnim.Play("State1");
                
            } else if (!SeasonalEventManager.GetInstance().IsCompleted) {
                heroAnim.Play("state2");
                queenBeeAnim.Play("State2");
                bearAnim.Play("State1");

            } else {
                heroAnim.Play("state3");
                queenBeeAnim.Play("State2");
                // After completion, pass users get bear State2, others State3.
                if (UserInfoManager.UserInfo.isSeasonalPassLevel) {
                    bearAnim.Play("State2");
                } else {
                    bearAnim.Play("State3");
                }
            }
        }

        private void HideRefChildren() {
            if (heroPosRef == null) {
                return;
            }
            
            for (int j = 0; j < heroPosRef.childCount; j++) {
                heroPosRef.GetChild(j).gameObject.SetActive(false);
            }
        }

        void SetHeroPresetPos(int level) {
            // Markers are named by level number, so level 3 reads the child named "3".
            Transform marker = heroPosRef.Find("" + level).transform;
            heroGrp.localPosition = marker.localPosition;
            heroGrp.localScale = marker.localScale;
        }
    }

    [System.Serializable]
    class PresetPosition {
        public Vector3[] pos;
        public bool[] active;
    }
}
