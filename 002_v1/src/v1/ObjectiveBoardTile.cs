using UnityEngine;
namespace v1
{
    /// <summary>
    /// Board tiles are 2D, specifically on the X/Y plane
    /// </summary>
    public class ObjectiveBoardTile : NormalBoardTile
    {
        public ObjectiveBoardTile() : base()
        {
            this.TypeName = "ObjectiveBoardTile";
            this.LayerCubeData = new GenericCube[3];
        }

        public override void Update()
        {
        }

        public override void Destroy()
        {
        }

        /// <summary>
        /// The one Position of NormalBoardTile, whichever type it is reached through.
        /// </summary>
        public new Vector2 Position { get { return base.Position; } set { base.Position = value; } }

        /// <summary>
        /// The one TypeName of the base types, whichever type it is read through.
        /// </summary>
        public new string TypeName
        {
            get { return base.TypeName; }
            protected set { base.TypeName = value; }
        }
    }
}
