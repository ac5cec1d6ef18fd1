/*
 * Represents a mine factory on the board: PositionInBoard maps a grid cell to a scene position at
 * fixed depth 5, and the two animation methods drive chew and generate clips on the factory's
 * upper and lower sprites. Both animation methods share one lazy cache of the two Animation
 * components, so SceneObject must be set before either runs. The update, destroy and teleport
 * hooks do nothing here and can be overridden by subclasses.
 */
using System.Collections.Generic;
using UnityEngine;
namespace v1
{
    public class GenericMineFactory : IGameObject
    {
        public float TILE_WIDTH = 80f;
        public float TILE_HEIGHT = 80f;
        public int STARTLOCATION_X = 43;
        public int STARTLOCATION_Y = 672;
        private Vector2 _boardPosition;

        /* animation */
        private Animation upperChew;
        private Animation lowerChew;

        public GenericMineFactory()
        {
            this.OutputMessageList = new List<MessageData>();
        }

        /// <summary>
        /// Starts, as the other constructor does, with an empty OutputMessageList.
        /// </summary>
        public GenericMineFactory(string mineFactoryName, int number) : this()
        {
            this.MineFactoryName = mineFactoryName;
            this.MineFactoryNumber = number;
        }

        public Transform SceneObject { get; set; }


        public Vector2 PositionInBoard
        {
            get
            {
                return _boardPosition;
            }
            // Uses the same cell mapping as cubes but without a layer: cell (1,2) lands at (123,
            // 512, 5).
            set
            {
                _boardPosition = value;
                float positionX = _boardPosition.x * GenericBoardTileData.TILE_WIDTH + STARTLOCATION_X;
                float positionY = STARTLOCATION_Y - _boardPosition.y * GenericBoardTileData.TILE_HEIGHT;

                PositionInScene = new Vector3(positionX, positionY, 0);

                PositionInScene += new Vector3(0, 0, 5.0f);
            }
        }


        public string MineFactoryName { get; protected set; }

        public string TypeName { get; protected set; }

        public int MineFactoryId { get; protected set; }

        public int MineFactoryNumber { get; protected set; }

        public List<MessageData> OutputMessageList { get; protected set; }


        public Vector3 PositionInScene { get; set; }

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


        /// <summary>
        /// Swaps in a new list rather than clearing, leaving earlier references with their
        /// messages.
        /// </summary>
        public void ClearOutputMessageList()
        {
            this.OutputMessageList = new List<MessageData>();
        }

        public void PlayChew()
        {
            if (upperChew == null)
                upperChew = SceneObject.Find("Sprite/upper").gameObject.GetComponent<Animation>();
            if (lowerChew == null)
                lowerChew = SceneObject.Find("Sprite/lower").gameObject.GetComponent<Animation>();

            // Speed is set on each clip's AnimationState before Play, so the chew runs at 1.8
            // times its authored rate. Indexing a clip name the Animation lacks returns null, and
            // the speed assignment then throws.
            lowerChew["chew_lower"].speed = 1.8f;
            lowerChew.Play("chew_lower");

            upperChew["chew"].speed = 1.8f;
            upperChew.Play("chew");
        }

        public void PlayRelease()
        {
            if (upperChew == null)
                upperChew = SceneObject.Find("Sprite/upper").gameObject.GetComponent<Animation>();
            if (lowerChew == null)
                lowerChew = SceneObject.Find("Sprite/lower").gameObject.GetComponent<Animation>();

            // Generate clips run at 1.5 times their authored rate, set the same way as in
            // PlayChew.
            lowerChew["generate_lower"].speed = 1.5f;
            lowerChew.Play("generate_lower");

            upperChew["generate"].speed = 1.5f;
            upperChew.Play("generate");
        }

    }
}
