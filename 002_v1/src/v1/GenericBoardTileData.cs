/*
 * Base for square board tiles: setting PositionInBoard derives a tile name and a scene position
 * from the grid cell, and assigning TileSceneObject caches its box collider and that collider's
 * starting width. The four collision methods then resize that collider in X and Y around the
 * cached width while keeping its depth, so TileSceneObject must be set before any of them is
 * called. A tile also keeps links to three line objects and to the portal, teleport, mine factory
 * and layered cubes placed on it.
 */
using System;
using UnityEngine;
namespace v1
{
    /// <summary>
    /// Board tiles are 2D, specifically on the X/Y plane
    /// </summary>
    public abstract class GenericBoardTileData : IBoardTile
    {
        public const float TILE_WIDTH = 80.0f;
        public const float TILE_HEIGHT = 80.0f;
        public const int STARTLOCATION_X = 43;
        public const int STARTLOCATION_Y = 672;
        /// <summary>
        /// Static and writable, not const: a change applies to every tile's next reduce or enlarge
        /// call.
        /// </summary>
        public static float SNAP_COLLISION_SCALE = 0.4f;
        private Vector2 _boardPosition;

        public string TileName;


        /* Collision */
        private float collisionScale;
        private Collider collider;


        /* Scene Object*/
        private Transform _tileSceneObject;


        /* Neighbour link line object */
        public Transform LineConnectObject { get; set;}
        /* Exchange line object */
        public Transform LineAnchorObject { get; set; }
        /* Chain reaction link line object */
        public Transform LineChainLinkIndicatorObject { get; set; }


        /* Data Reference */
        public GenericPortal PortalData { get; set;}
        public GenericTeleport TeleportData { get; set; }
        public GenericMineFactory MineFactoryData { get; set;}
        public GenericCube[] LayerCubeData { get; set; } //store the cube data in 3 different layers


        protected GenericBoardTileData()
        {
        }


        public Vector2 PositionInBoard
        {
            get
            {
                return _boardPosition;
            }
            // Names the tile by joining the integer X and Y digits, so cell (3,4) becomes Tile34.
            // It places that cell at X = 3*80+43 = 283, Y = 672-4*80 = 352, Z = 352*0.1-50 =
            // -14.8; higher rows sit lower on screen and nearer in Z.
            set
            {
                /* Special */
                this.TileName = "Tile" + (int)value.x + (int)value.y;

                /* Normal */
                _boardPosition = value;
                float positionX = _boardPosition.x * TILE_WIDTH + STARTLOCATION_X;
                float positionY = STARTLOCATION_Y - _boardPosition.y * TILE_HEIGHT;
                PositionInScene = new Vector3(positionX, positionY, positionY * 0.1f - 50 );
            }
        }


        public int PositionHash
        {
            get
            {
                return GenericCube.GetPositionHash(_boardPosition);
            }
        }


        public Vector3 PositionInScene { get; set; }


        public string TypeName
        {
            get;
            protected set;
        }


        public Transform TileSceneObject
        {
            get
            {
                return _tileSceneObject;
            }
            set
            {
                _tileSceneObject = value;
                // Requires a BoxCollider on the assigned object: the cast below throws for any
                // other collider type. Its X size becomes the base width that all collision
                // methods scale from.
                this.collider = this.TileSceneObject.transform.GetComponent<Collider>();
                this.collisionScale = ((BoxCollider)this.collider).size.x;
            }
        }


        public Collider ObjectCollider
        {
            get
            {
                return this.collider;
            }
        }


        public abstract void Update();

        public abstract void Destroy();


        /* Collision */
        public void disableCollision()
        {
            BoxCollider boxCollder = this.collider as BoxCollider;
            boxCollder.size = Vector3.zero;
        }

        /// <summary>
        /// With a base width of 1, reduce gives 0.4, enlarge gives 1.4 and reset restores 1, each
        /// in X and Y only.
        /// </summary>
        public void reduceCollision()
        {
            BoxCollider boxCollder = this.collider as BoxCollider;
            boxCollder.size = new Vector3(this.collisionScale * GenericBoardTileData.SNAP_COLLISION_SCALE, this.collisionScale * GenericBoardTileData.SNAP_COLLISION_SCALE, boxCollder.size.z * 1f);
        }

        public void EnlargeCollision()
        {
            BoxCollider boxCollder = this.collider as BoxCollider;
            boxCollder.size = new Vector3(this.collisionScale * (GenericBoardTileData.SNAP_COLLISION_SCALE + 1.0f), this.collisionScale * (GenericBoardTileData.SNAP_COLLISION_SCALE + 1.0f), boxCollder.size.z * 1f);
        }

        public void resetCollision()
        {
            BoxCollider boxCollder = this.collider as BoxCollider;
            boxCollder.size = new Vector3(this.collisionScale, this.collisionScale, boxCollder.size.z * 1f);
        }

    }
}
