/*
 * Shows privacy-policy content that drifts upward on its own, can be dragged, keeps momentum after
 * release and wraps around at both ends, plus back, privacy and site buttons. Start looks up the
 * nodes and buttons, sets their labels and registers the scene state. ProcessInput records drag
 * state in touch, diffY and slidingForce, and Update uses that state each frame to move the
 * content. Back despawns this popup, spawns the credits popup and returns to the previous scene.
 */
using UnityEngine;
using JsonFx.Json;

namespace v1
{
	public class PrivacyPolicyPopup : BasePopup
	{
        private Button buttonBack = null;
        private Button buttonPPL3 = null;
        private Button buttonPrivacy = null;
        Transform content;
        Vector3 startTouchPosition;
        Vector3 startMsgPosition;

        float slidingForce;
        float diffY;
        float bounder;
        float dragDeltaY;
        int msgNo;
        int dragStopCount; //it is used to check if there was a pause in swiping, so we can add sliding effect
        Vector2 oldInputPosition;
        bool touch;

		void Start ()
		{
			destroyAnimName = "emptyanim";
			// initialize the node variable
			node = transform.Find("TransformNode");
            content = node.Find("ContentNode");

            Transform plank = node.Find("Plank");
            plank.position = new Vector3(plank.position.x, -20f, plank.position.z);
            // setup all of the buttons
            setupButtons();
			transform.localScale *= .9f;

            // Upper local y limit of the content. Above it the content wraps to -100, and below
            // -600 it jumps to bounder - 100.
            bounder = 6250f;

            SetupText();

            SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.PrivacyPolicyPopup);
        }

        void setupButtons()
        {
            // Load in the buttons by path name
            buttonBack = node.Find("Plank/ButtonBack").GetComponent<Button>();
            buttonPPL3 = node.Find("Plank/ButtonPPL3").GetComponent<Button>();
            buttonPrivacy = content.Find("ButtonPrivacy").GetComponent<Button>();
        }

        // override and extend base.Update() so destroying and fading can still work
        public override void Update()
        {
            // constantly run base.Update() to make sure we handle destroying and fading accordingly
            base.Update();

            if (content != null)
            {
                if (slidingForce != 0)
                {
                    // If the next step would pass 0 or bounder, the step is halved. For example,
                    // at y=6240 with force 20 the result 6260 exceeds 6250, so the force becomes
                    // 10.
                    if ((slidingForce > 0 && content.localPosition.y + slidingForce > bounder) || (slidingForce < 0 && content.localPosition.y + slidingForce < 0))
                    {
                        slidingForce *= 0.5f;
                    }

                    content.Translate(0, slidingForce, 0);

                    // Frame-dependent decay. At 60 fps the factor is about 0.833, so a force of 20
                    // falls under the 0.5 cutoff after about 21 frames.
                    slidingForce *= (0.85f - Time.deltaTime);

                    if (Mathf.Abs(slidingForce) < 0.5f)
                    {
                        slidingForce = 0;
                    }
                }
                else if (!touch)
                {
                    // Auto-scroll at 90 units per second runs only when there is no momentum and
                    // no finger down.
                    content.localPosition += Vector3.up * (Time.smoothDeltaTime * 90);     //this is for constant sliding when not touching
                }

                // Wrapping both ways makes the list loop endlessly instead of stopping at its
                // ends.
                if (content.localPosition.y > bounder)
                {
                    content.localPosition = new Vector3(content.localPosition.x, -100, content.localPosition.z);
                }
                else if (content.localPosition.y < -600)                             //here begins
                {
                    content.localPosition = new Vector3(content.localPosition.x, bounder - 100f, content.localPosition.z);     //this code is for looping the sliding, so when sliding is at the bottom it goes to the start
                }
            }
            
        }

        public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
        {
            // While the popup is being destroyed, input is neither used for dragging nor passed to
            // buttons.
            if (toDestroy)
            {
                return false;
            }

            if (content != null)
            {
                if (released)
                {
                    touch = false;
                }

                if (pressed)
                {
                    //set values for swiping
                    touch = true;
                    startTouchPosition = ray.origin;
                    startMsgPosition = content.localPosition;
                    diffY = 0;
                    slidingForce = 0;
                }
                else if (hold)
                {
                    //this controls sliding
                    dragDeltaY = ray.origin.y - startTouchPosition.y;
                    content.Translate(0, dragDeltaY, 0);
                    diffY = dragDeltaY;
                    startTouchPosition = ray.origin;
                }
                else if (released)
                {
                    dragStopCount = 0;
                    // Momentum starts at the last frame's delta scaled to 60 fps. At 60 fps a last
                    // delta of 12 gives a force of about 12.
                    slidingForce = diffY * Time.smoothDeltaTime * 60;
                }

                // A frame with no input state at all clears touch, so auto-scroll can resume.
                if (!pressed && !hold && !released)
                {
                    if (touch)
                    {
                        touch = false;
                    }
                }
            }

            // Input still reaches the buttons during a drag. The first button that handles it
            // returns true, and the rest are not checked.
            if (buttonBack != null && buttonBack.ProcessInput(pressed, hold, released, ray))
            {
                PopupManager.inst.DespawnPopup(this, false, true);
                PopupManager.inst.SpawnPopup(POPUP_TYPE.CreditsPopup, string.Empty);
                SceneStateManager.SwitchToPreviousScene();

                return true;
            }
            else if (buttonPrivacy != null && buttonPrivacy.ProcessInput(pressed, hold, released, ray))
            {
                // Fills the [VERSION] placeholder in the configured URL with a fixed version
                // string.
                Application.OpenURL(GameConfig.inst.PivacyURL.Replace("[VERSION]", "1.82.00"));
                    
                return true;
            }
            else if (buttonPPL3 != null && buttonPPL3.ProcessInput(pressed, hold, released, ray))
            {
                openIxraRexSite();

                return true;
            }

            return false;
        }

        void openIxraRexSite()
        {
            Application.OpenURL("http://www.ixrarex.example/");
        }

        void SetupText()
        {
            // Needs setupButtons to have run first, or these buttons are null. Start keeps that
            // order.
            buttonBack.SetText(Localization.res.Back.ToUpper());

            buttonPrivacy.SetText(Localization.res.PrivacyPolicy.ToUpper());
        }

		public override void Init(string param)
        {
	        // use the base class init to handle init logic
	        base.Init(param);
        }

        void OnApplicationPause(bool pause)
        {
            // On resume, clears a touch whose release may have been missed while paused, so
            // auto-scroll is not left blocked.
            if (!pause)
            {
                touch = false;
            }
        }
	}
}
