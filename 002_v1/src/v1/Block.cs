/*
 * Defines a fixed, one-life obstacle that blocks cubes and is flagged destroyable only by a path
 * passing nearby. Update does nothing and both destroy paths defer to GenericObstacle, so the
 * first hit queues its removal message.
 */
using UnityEngine;
namespace v1
{
    public class Block : GenericObstacle
    {
        public Block() : base()
        {
            this.Life = 1;
            this.IsMovable = false;
            this.IsDestroyable = false;
            this.IsDestroyableByPathNearby = true; // can be destroy by path nearby
            this.IsLockCubeInside = false;
            this.IsBlockingCube = true;
            this.TypeName = "Block";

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
