/*
 * Defines a directly destroyable, non-blocking gel obstacle whose removal leaves a single gel
 * behind. Each Destroy or InDirectDestroy call first runs GenericObstacle's life check, then
 * always queues a Create message to Move carrying the string "gel".
 */
using System.Collections.Generic;
using UnityEngine;
namespace v1
{
    public class DoubleGel : GenericObstacle
    {
        public DoubleGel() : base()
        {
            this.Life = 1;
            this.IsMovable = false;
            this.IsDestroyable = true;
            this.IsDestroyableByPathNearby = false;
            this.IsLockCubeInside = false;
            this.IsBlockingCube = false;
            this.TypeName = "DoubleGel";

        }


        public override void Update()
        {
        }


        public override void Destroy()
        {
            base.Destroy();


            // Queued on every call whatever the base decided, and after any base removal message,
            // so a reader of the list meets the removal before the gel to create. The payload
            // holds only the type string, not a position.
            MessageData message = new MessageData();
            message.From = (int)MessageTypeEnum.GameObjectClass.Obstacle;
            message.To = (int)MessageTypeEnum.GameObjectClass.Move;
            message.EventType = (int)GenericObstacle.ObstacleEventType.Create;
            List<object> data = new List<object>();
            data.Add("gel");
            message.Data = data;
            this.OutputMessageList.Add(message);
        }

        public override void InDirectDestroy()
        {
            base.InDirectDestroy();

            MessageData message = new MessageData();
            message.From = (int)MessageTypeEnum.GameObjectClass.Obstacle;
            message.To = (int)MessageTypeEnum.GameObjectClass.Move;
            message.EventType = (int)GenericObstacle.ObstacleEventType.Create;
            List<object> data = new List<object>();
            data.Add("gel");
            message.Data = data;
            this.OutputMessageList.Add(message);
        }
    }
}
