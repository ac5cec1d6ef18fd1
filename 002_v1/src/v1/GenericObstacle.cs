/*
 * Base for board obstacles: each subclass fills in the behaviour flags and Life in its
 * constructor, and Destroy and InDirectDestroy spend one life per call. Removal is reported as a
 * message from Obstacle to Move on OutputMessageList. Scene position here uses its own 80-unit
 * tile size with no offset and a fixed depth of -12, unlike tiles and cubes.
 */
using System.Collections.Generic;
using UnityEngine;

// <summary>
// Generic obstacle is the super abstract class for obstacle
// set as 2D object
// </summary>
namespace v1
{
    public abstract class GenericObstacle : IGameObject
    {

        public const int TILE_WIDTH = 80;
        public const int TILE_HEIGHT = 80;
        public const int STARTLOCATION_X = 0;
        public const int STARTLOCATION_Y = 0;
        private UnityEngine.Vector2 _boardPosition;
        public enum ObstacleEventType
        {
            Create,
            DirectDestroy,
            InDirectDestroy
        }

        /// <summary>
        /// IsMovable starts false here; subclass constructors run after this and may overwrite it.
        /// </summary>
        public GenericObstacle() : base()
        {
            OutputMessageList = new List<MessageData>();
            IsMovable = false;
        }

        public bool IsMovable { get; protected set; }

        public bool IsDestroyable { get; protected set; }

        public bool IsDestroyableByPathNearby { get; protected set; }

        public bool IsLockCubeInside { get; protected set; }

        public bool IsBlockingCube { get; protected set; }

        public Vector2 PositionInBoard
        {
            get
            {
                return _boardPosition;
            }
            // Y is not flipped and no start offset is added: cell (2,3) becomes (160, 240, -12).
            set
            {
                _boardPosition = value;
                PositionInScene = new Vector3(_boardPosition.x * TILE_WIDTH, _boardPosition.y * TILE_HEIGHT, -12);
            }
        }

        public Transform SceneObject { get; set; }

        public string TypeName
        {
            get;
            protected set;
        }

        public int Score { get; protected set; }

        public int ScoreFromExplosionRadius { get; protected set; }

        public List<MessageData> OutputMessageList
        {
            get;
            protected set;
        }

        public Vector3 PositionInScene
        {
            get;
            set;
        }

        // public function
        public virtual void Destroy()
        {
            // Life can go below zero, and every call once it reaches zero queues another removal
            // message, so a one-life obstacle hit twice reports twice. Data holds Score, then
            // position.
            this.Life--;
            if (Life <= 0)
            {
                MessageData message = new MessageData();
                message.From = (int)MessageTypeEnum.GameObjectClass.Obstacle;
                message.To = (int)MessageTypeEnum.GameObjectClass.Move;
                message.EventType = (int)GenericObstacle.ObstacleEventType.DirectDestroy;
                List<object> data = new List<object>();

                data.Add(this.Score);
                data.Add(this.PositionInBoard);

                message.Data = data;
                this.OutputMessageList.Add(message);
            }
        }


        public virtual void InDirectDestroy()
        {
            // Mirrors Destroy but reports ScoreFromExplosionRadius as the score. No constructor in
            // these obstacle types assigns either score, so both default to 0.
            this.Life--;
            if (Life <= 0)
            {
                MessageData message = new MessageData();
                message.From = (int)MessageTypeEnum.GameObjectClass.Obstacle;
                message.To = (int)MessageTypeEnum.GameObjectClass.Move;
                message.EventType = (int)GenericObstacle.ObstacleEventType.DirectDestroy;
                List<object> data = new List<object>();

                data.Add(this.ScoreFromExplosionRadius);
                data.Add(this.PositionInBoard);

                message.Data = data;
                this.OutputMessageList.Add(message);
            }
        }

        public abstract void Update();

        /// <summary>
        /// Set by each subclass constructor; all of them start at 1, so the first destroy call
        /// emits the message.
        /// </summary>
        public int Life
        {
            get;
            protected set;
        }

        public void SetBoardPosition(int x, int y)
        {
            PositionInBoard = new Vector2(x, y);
        }
    }
}
