/*
 * Base for a portal placed on a board cell: it stores a name and pair id, maps its cell to a scene
 * position at fixed depth 5, and holds a message list that subclasses fill. Its update, destroy
 * and portal hooks are empty.
 */
using System.Collections.Generic;
using UnityEngine;
namespace v1
{
    public class GenericPortal : IGameObject
    {
        public float TILE_WIDTH = 80f;
        public float TILE_HEIGHT = 80f;
        public int STARTLOCATION_X = 43;
        public int STARTLOCATION_Y = 672;
        private Vector2 _boardPosition;

        public GenericPortal()
        {
            this.OutputMessageList = new List<MessageData>();
        }

        public GenericPortal(string portalName, int pairId)
        {
            this.PortalName = portalName;
            this.PortalPairId = pairId;
        }

        public Transform SceneObject { get; set; }

        public Vector2 PositionInBoard
        {
            get
            {
                return _boardPosition;
            }
            // Cell (1,2) maps to (123, 512, 5), using the same X/Y formula the tiles use.
            set
            {
                _boardPosition = value;
                float positionX = _boardPosition.x * GenericBoardTileData.TILE_WIDTH + STARTLOCATION_X;
                float positionY = STARTLOCATION_Y - _boardPosition.y * GenericBoardTileData.TILE_HEIGHT;

                PositionInScene = new Vector3(positionX, positionY, 0);

                PositionInScene += new Vector3(0, 0, 5.0f);
            }
        }

        public string PortalName { get; protected set; }

        public string TypeName { get; protected set; }

        public int PortalPairId { get; protected set; }

        public List<MessageData> OutputMessageList { get; protected set; }

        public Vector3 PositionInScene { get; set; }

        /// <summary>
        /// Cast to int for MessageData.EventType: PortalIn posts WarpOut and PortalOut posts
        /// WarpIn.
        /// </summary>
        public enum PortalEventType
        {
            WarpOut,
            WarpIn
        }

        public virtual void Update()
        {
        }


        public virtual void Destroy()
        {

        }

        public virtual void InDirectDestroy()
        {

        }

        public virtual void ExecutePortal(Vector2 position, CubeType cubeType)
        {

        }

        /// <summary>
        /// Replaces the list, so references taken earlier still see their old messages.
        /// </summary>
        public void ClearOutputMessageList()
        {
            this.OutputMessageList = new List<MessageData>();
        }
    }
}
