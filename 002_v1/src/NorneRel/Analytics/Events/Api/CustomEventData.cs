/*
 * Plain data holder pairing an event name with a payload of string-keyed values of any type.
 */
using System.Collections.Generic;
namespace NorneRel.Analytics.Events.Api {
    public class CustomEventData {
        public string eventName;
        public Dictionary<string, object> eventPayload;
    }
}
