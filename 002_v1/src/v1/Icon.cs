/*
 * A two-state sprite that plays its "on" or "off" animation and records which one was last chosen.
 */
namespace v1
{
    public class Icon : AnimatedSprite
    {
        bool _isOn = true;

        public void On() 
        {
            Play("on");
            _isOn = true;
        }
        public void Off()
        {
            Play("off");
            _isOn = false;
        }

        public bool isOn
        {
            get { return _isOn; }
            // Setting goes through On or Off, so the animation changes along with the flag.
            set { if (value) On(); else Off(); }
        }
    }

}
