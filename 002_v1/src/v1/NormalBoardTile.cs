using UnityEngine;
namespace v1
{
    /// <summary>
    /// Board tiles are 2D, specifically on the X/Y plane
    /// </summary>
    public class NormalBoardTile : GenericBoardTileData
    {
        public NormalBoardTile(): base()
        {
            this.TypeName = "NormalBoardTile";
            // Three slots, one per cube layer, all empty at first.
            this.LayerCubeData = new GenericCube[3];
        }

        public override void Update()
        {
        }

        public override void Destroy()
        {
        }

        /// <summary>
        /// Separate from PositionInBoard and not set by the base class.
        /// </summary>
        public Vector2 Position { get; set; }

        /// <summary>
        /// The base TypeName, so the constructor value is read the same through
        /// GenericBoardTileData.
        /// </summary>
        public new string TypeName
        {
            get { return base.TypeName; }
            protected set { base.TypeName = value; }
        }
    }
}
