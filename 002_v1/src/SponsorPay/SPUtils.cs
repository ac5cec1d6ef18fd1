/*
 * Logs a warning that the plugin does nothing on this platform, naming the method that called
 * printWarningMessage from the call stack.
 */
using UnityEngine;
using System.Reflection;
using System.Diagnostics;

namespace SponsorPay {
	public class SPUtils {

		public static void printWarningMessage () {
			UnityEngine.Debug.Log ("WARNING: SponsorPay plugin is not available on this platform.");
			UnityEngine.Debug.Log ("WARNING: the \"" + GetMethodName () + "\" method does not do anything");
		}

		private static string GetMethodName () {
			StackTrace st = new StackTrace ();
			// Frame 0 is GetMethodName and frame 1 is printWarningMessage, so frame 2 is
			// printWarningMessage's caller.
			StackFrame sf = st.GetFrame (2);
			return sf.GetMethod ().Name;
		}
	}
}
