/*
 * Holds a teleport's name, id, group character and outgoing messages, and turns its board cell
 * into a scene position. Setting PositionInBoard is the only path here that updates
 * PositionInScene from board coordinates. Update, Destroy, InDirectDestroy and ExecuteTeleport do
 * nothing in this class and are virtual so subclasses can override them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace v1
{
    public class GenericTeleport:IGameObject
    {
        public Transform SceneObject { get; set; }
        Vector2 _boardPosition;

        public Vector2 PositionInBoard
        {
            get
            {
                return _boardPosition;
            }
            set
            {
                // Board y grows downward while scene y grows upward, so y is subtracted from
                // STARTLOCATION_Y. Board (0,0) lands at (43, 672, 5), and each cell to the right
                // adds one GenericBoardTileData.TILE_WIDTH to x.
                _boardPosition = value;
                float newXP = _boardPosition.x*GenericBoardTileData.TILE_WIDTH + STARTLOCATION_X;
                float newYP = STARTLOCATION_Y - _boardPosition.y*GenericBoardTileData.TILE_HEIGHT;
                PositionInScene = new Vector3(newXP, newYP, 0);
                PositionInScene = PositionInScene + new Vector3(0, 0, 5);
            }
        }

        public string TeleportName   { get; protected set; }

        public string TypeName   { get; protected set; }

        public int TeleportId   { get; protected set; }

        public char TeleportGroupId   { get; protected set; }

        public List<MessageData> OutputMessageList   { get; protected set; }
        public Vector3 PositionInScene { get; set; }

        public float TILE_WIDTH = 80;

        public float TILE_HEIGHT = 80;

        public int STARTLOCATION_X = 43;

        public int STARTLOCATION_Y = 672;

        public GenericTeleport()
        {
            OutputMessageList = new List<MessageData>();
        }

        public GenericTeleport(string teleportName, char groupId)
        {
            TeleportName = teleportName;

            TeleportGroupId = groupId;
        }

        /// <summary>
        /// Swaps in a new list rather than emptying the old one, so a list reference read earlier
        /// keeps its messages.
        /// </summary>
        public void ClearOutputMessageList()
        {
            OutputMessageList = new List<MessageData>();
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

        public virtual void ExecuteTeleport(Vector2 position, CubeType cubeType)
        {
        }
    }
}
