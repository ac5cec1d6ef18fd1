/*
 * Contract for submitting a named event with a string-keyed payload dictionary.
 */
using System.Collections.Generic;

public interface ICustomEventsProvider
{
	void SubmitNamedEvent(string eventName, Dictionary<string, object> payload);
}
