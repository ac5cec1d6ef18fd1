/*
 * Defines a board obstacle with one life that can be moved and blocks cubes, but is flagged
 * neither destroyable nor destroyable by a nearby path. Both destroy calls fall through to
 * GenericObstacle, which spends the life and queues the removal message.
 */
using UnityEngine;
namespace v1
{
    public class BeachBall : GenericObstacle
    {
        public BeachBall() : base()
        {
            this.Life = 1;
            this.IsMovable = true;
            this.IsDestroyable = false;
            this.IsDestroyableByPathNearby = false;
            this.IsLockCubeInside = false;
            this.IsBlockingCube = true;
            this.TypeName = "BeachBall";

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
