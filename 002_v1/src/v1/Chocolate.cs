/*
 * Defines a fixed, one-life obstacle that blocks cubes and is flagged destroyable only by a nearby
 * path. It adds no behaviour, so GenericObstacle's life count decides what each hit reports.
 */
using UnityEngine;
namespace v1
{
    public class Chocolate : GenericObstacle
    {
        public Chocolate() : base()
        {
            this.Life = 1;
            this.IsMovable = false;
            this.IsDestroyable = false;
            this.IsDestroyableByPathNearby = true;
            this.IsLockCubeInside = false;
            this.IsBlockingCube = true;
            this.TypeName = "Chocolate";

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
