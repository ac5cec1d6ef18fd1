/*
 * Holds string-keyed values of any type; as a Dictionary subclass with no members of its own, it
 * is filled and read with ordinary dictionary calls.
 */
using System.Collections.Generic;

namespace NorneRel.Analytics.Events.Api {
	public class UserData : Dictionary<string, object> {
	}
}
