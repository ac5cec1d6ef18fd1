/*
 * Holds the bomb sequences belonging to one event, in a list created empty so callers can add to
 * it at once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace v1
{
    public class EventSequence
    {
        public List<IBombSequence> BombSequenceListInEvent { get; set; }

        public EventSequence()
        {
            this.BombSequenceListInEvent = new List<IBombSequence>();
        }
    }
}
