/*
 * Defines a movable, one-life obstacle that blocks cubes and carries neither destroyable flag.
 * Both destroy calls defer to GenericObstacle, so the first queues its removal message.
 */
using UnityEngine;
namespace v1
{
    public class StoneBlock : GenericObstacle
    {
        public StoneBlock() : base()
        {
            this.Life = 1;
            this.IsMovable = true;
            this.IsDestroyable = false;
            this.IsDestroyableByPathNearby = false;
            this.IsLockCubeInside = false;
            this.IsBlockingCube = true;
            this.TypeName = "StoneBlock";
        }


        public override void Update()
        {
        }


        public override void Destroy()
        {
            base.Destroy();
        }

        public override void InDirectDestroy()
        {
            base.InDirectDestroy();
        }
    }
}
