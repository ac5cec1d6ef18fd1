/*
 * Defines a one-life obstacle that does not block cubes but locks the cube inside it and can be
 * destroyed directly. The first Destroy or InDirectDestroy call queues its removal message through
 * GenericObstacle.
 */
using UnityEngine;
namespace v1
{
    public class Cage : GenericObstacle
    {
        public Cage() : base()
        {
            this.Life = 1;
            this.IsMovable = false;
            this.IsDestroyable = true;
            this.IsDestroyableByPathNearby = false;
            this.IsLockCubeInside = true;
            this.IsBlockingCube = false;
            this.TypeName = "Cage";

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
