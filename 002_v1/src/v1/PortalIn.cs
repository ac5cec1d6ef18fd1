/*
 * Entry side of a portal pair: ExecutePortal queues a WarpOut message to Move holding the portal
 * name, pair id, entry position and cube type, in that order.
 */
using System.Collections.Generic;
namespace v1
{
    public class PortalIn : GenericPortal
    {
        public PortalIn() : base()
        {
            this.TypeName = "PortalIn";
        }

        public PortalIn(string portalName, int pairId) : base()
        {
            this.TypeName = "PortalIn";
            this.PortalName = portalName;
            this.PortalPairId = pairId;
        }

        /// <summary>
        /// Declared without override, so it hides the base method: calls made through a
        /// GenericPortal reference run the empty base version instead.
        /// </summary>
        public void ExecutePortal(UnityEngine.Vector2 position, CubeType cubeType)
        {
            MessageData message = new MessageData();
            message.From = (int)MessageTypeEnum.GameObjectClass.Portal;
            message.To = (int)MessageTypeEnum.GameObjectClass.Move;
            message.EventType = (int)PortalIn.PortalEventType.WarpOut;

            List<object> data = new List<object>();

            data.Add(this.PortalName);
            data.Add(this.PortalPairId);
            data.Add(position);
            data.Add(cubeType);

            message.Data = data;
            this.OutputMessageList.Add(message);
        }
    }
}
