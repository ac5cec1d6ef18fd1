/*
 * Defines a one-life obstacle that is directly destroyable and neither blocks nor locks cubes. It
 * adds no behaviour, so the first hit queues GenericObstacle's removal message.
 */
using UnityEngine;
namespace v1
{
    public class Gel : GenericObstacle
    {
        public Gel() : base()
        {
            this.Life = 1;
            this.IsMovable = false;
            this.IsDestroyable = true;
            this.IsDestroyableByPathNearby = false;
            this.IsLockCubeInside = false;
            this.IsBlockingCube = false;
            this.TypeName = "Gel";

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
