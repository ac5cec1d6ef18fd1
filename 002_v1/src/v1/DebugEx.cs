/**
 * Utility methods for debugging
 */
using UnityEngine;
using System.Diagnostics;

namespace v1
{
	/**
 * An extension to the UnityEngine Debug class that supports
 * multiple log channels.
 */
	public static class DebugEx
	{
		private const string DEBUG_PREFIX = "$$$$$$$$ ";
		
		/**The flags for individual print channels that are enabled*/
		private static Channel enabledFlags = Channel.NotificationManager | Channel.Errors;
		
		/**
	 * Checks a debug string against the enabled channels; nothing
	 * is done unless this is a debug build.
	 */
		public static void Print(Channel channel, string debugString) {
			if(UnityEngine.Debug.isDebugBuild == false)
				return;
			
			// A channel passes if it shares any bit with enabledFlags, so a combined flag matches
			// when any one part is enabled.
			if((channel & DebugEx.enabledFlags) != 0) {
			}
		}
		
		/**
	 * Breaks the debugger if the condition isn't met.
	 */
		[Conditional("UNITY_EDITOR")] 
		public static void Assert(bool condition, string message = "")
		{
			// Calls compile away outside the editor, arguments included.
			if(condition)	return;

			UnityEngine.Debug.Break();
		}
	}
}
