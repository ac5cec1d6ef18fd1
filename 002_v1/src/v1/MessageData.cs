using System.Collections.Generic;

namespace v1
{
    /// <summary>
    /// One message between game parts, addressed by MessageDefinition ids in To and From.
    /// </summary>
    public class MessageData
    {
        /// <summary>
        /// Destinations of the managers, the same ids as MessageDefinition.
        /// </summary>
        public static class DESTINATION_TYPE
        {
            public const int MANAGER_SCENE = MessageDefinition.SCENE_MANAGER;

            public const int MANAGER_POP = MessageDefinition.POPUP_MANAGER;
        }

        // Event types of messages to the popup manager, as POPUP_EVENT_TYPE numbers them.
        public const int REQ_SPAWN_POPUP = 0;

        public const int REQ_SPAWN_SEPCIAL_POPUP = 2;

        public const int REQ_DESPAWN_POPUP_ALL = 3;

        /// <summary>
        /// Layer of shadows that mask the interface while the server is busy.
        /// </summary>
        public const int INTERFACE_MSERVER_LAYER = 8;

        /// <summary>
        /// Event types of the back key's messages to popups, as other popups name them.
        /// </summary>
        public enum MessageDataCode
        {
            ForcePopupClose = (int)SceneStateManager.SceneEvent.Close,
        }

        /// <summary>
        /// Event types of the fail summary's messages: none (to the map on leaving the game), and
        /// the back key's Close to the summary, which goes back to the map.
        /// </summary>
        public enum MessageDataEvent
        {
            None,
            Levelselect_back_to_map = (int)SceneStateManager.SceneEvent.Close,
        }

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
