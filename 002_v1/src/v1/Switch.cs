using UnityEngine;

namespace v1
{
	/// <summary>
	/// An on/off button (SWITCH_STATE), such as the sound switch; BriefPopup only declares one.
	/// Its text reads ON or OFF, and a click turns it over.
	/// </summary>
	public class Switch : Button
	{
		public SWITCH_STATE State { get; private set; }

		public void SetState(SWITCH_STATE state)
		{
			State = state;
			SetText((state == SWITCH_STATE.ON ? Localization.res.OptionOn : Localization.res.OptionOff).ToUpper());
		}

		public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			if (!base.ProcessInput(pressed, hold, released, ray))
			{
				return false;
			}
			SetState(State == SWITCH_STATE.ON ? SWITCH_STATE.OFF : SWITCH_STATE.ON);
			return true;
		}
	}
}
