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

        public Vector2 Position { get; set; }

        /// <summary>
        /// Hides the inherited TypeName again; code reading through a base type sees a different
        /// value.
        /// </summary>
        public string TypeName
        {
            get;
            protected set;
        }
    }
}
