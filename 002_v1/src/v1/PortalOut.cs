/*
 * Exit side of a portal pair: ExecutePortal queues a WarpIn message to Move with the portal name,
 * pair id and position. Unlike PortalIn, it leaves out the cube type argument.
 */
using System.Collections.Generic;
namespace v1
{
    public class PortalOut : GenericPortal
    {
        public PortalOut() : base()
        {
            this.TypeName = "PortalOut";
        }

        public PortalOut(string portalName, int pairId) : base()
        {
            this.TypeName = "PortalOut";
            this.PortalName = portalName;
            this.PortalPairId = pairId;
        }

        /// <summary>
        /// Hides rather than overrides the base method, so only a PortalOut-typed reference reaches
        /// this body.
        /// </summary>
        public void ExecutePortal(UnityEngine.Vector2 position, CubeType cubeType)
        {
            MessageData message = new MessageData();
            message.From = (int)MessageTypeEnum.GameObjectClass.Portal;
            message.To = (int)MessageTypeEnum.GameObjectClass.Move;
            message.EventType = (int)PortalOut.PortalEventType.WarpIn;

            List<object> data = new List<object>();

            data.Add(this.PortalName);
            data.Add(this.PortalPairId);
            data.Add(position);

            message.Data = data;
            this.OutputMessageList.Add(message);
        }
    }
}
