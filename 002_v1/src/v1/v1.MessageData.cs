using System.Collections.Generic;

namespace v1
{
    /// <summary>
    /// One message between game parts, addressed by MessageDefinition ids in To and From.
    /// </summary>
    public class MessageData
    {
        public MessageData()
        {
            // Data starts empty, never null, for a new instance.
            Data = new List<object>();
        }

        public int To { get; set; }

        public int From { get; set; }

        public int EventType { get; set; }

        public List<object> Data { get; set; }
    }
}
