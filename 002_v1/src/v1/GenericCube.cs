/*
 * Models one cube on the board: it maps a grid cell to a scene position, lazily looks up and
 * caches the Unity components of its scene object, and reports destruction by appending
 * MessageData addressed from Cube to Move onto OutputMessageList. The scene-object getters and
 * animation methods all read SceneObject, so it must be assigned before any of them is used. Each
 * lookup runs once and is reused while its result is non-null. Type must be set before
 * PositionInBoard, because the setter looks up the cube's config by Type to pick its layer depth.
 * Messages accumulate until ClearOutputMessageList swaps in a new list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace v1
{
    public class GenericCube : IGameObject
    {
        /// <summary>
        /// Event codes are cast to int into MessageData.EventType; Create and Combine are not
        /// posted by this class.
        /// </summary>
        public enum CubeEventType
        {
            Create, DirectDestroyCube, InDirectDestroy, Combine
        }
        public float TILE_WIDTH = 80f;
        public float TILE_HEIGHT = 80f;
        public int STARTLOCATION_X = 43;
        public int STARTLOCATION_Y = 672;
        private Vector2 _boardPosition;
        private Transform sprite;
        private Transition transition;
        private CubeAnim cubeAnim;

        private Renderer spriteRenderer;

        private tk2dSprite cubeSpriteObj; //for cube sprite shader
        /* jellyfish attack */
        private tk2dAnimatedSprite bodySprite;
        private tk2dAnimatedSprite up1;
        private tk2dAnimatedSprite up2;
        private tk2dAnimatedSprite right1;
        private tk2dAnimatedSprite right2;
        private tk2dAnimatedSprite down1;
        private tk2dAnimatedSprite down2;
        private tk2dAnimatedSprite left1;
        private tk2dAnimatedSprite left2;
        private Animation bodyTint;

        public GenericCube()
        {
            this.OutputMessageList = new List<MessageData>();
        }

        public Transform SceneObject
        {
            get;
            set;
        }


        /// <summary>
        /// Finds the direct child named Sprite on first use; a miss leaves the field null, so the
        /// search repeats on the next read.
        /// </summary>
        public Transform SceneObjectSprite
        {
            get
            {
                if (sprite == null)
                {
                    sprite = SceneObject.Find("Sprite");
                }

                return sprite;
            }
        }


        public Transition SceneObjectTransition
        {
            get
            {
                if (transition == null)
                {
                    transition = this.SceneObject.gameObject.GetComponent<Transition>();
                }

                return transition;
            }
        }


        public Vector2 PositionInBoard
        {
            get
            {
                return _boardPosition;
            }
            // Scene X = x*80+43 and Y = 672-y*80, so rows grow downward, and Z adds the layer
            // index from the cube's config to Y*0.1. Cell (2,3) on a layer with index 1 gives
            // (203, 432, 44.2).
            set
            {
                _boardPosition = value;
                float positionX = _boardPosition.x * GenericBoardTileData.TILE_WIDTH + STARTLOCATION_X;
                float positionY = STARTLOCATION_Y - _boardPosition.y * GenericBoardTileData.TILE_HEIGHT;

                PositionInScene = new Vector3(positionX, positionY, 0);

                // Indexes the config list by the numeric Type, then parses the config's TileLayer
                // string as a TileLayer name. Enum.Parse throws if that string is not a member
                // name, and an unset Type reads the enum's zero value.
                CubeConfig config = CubeManager.inst.cubeConfigList[(int)Type];
                TileLayer layer = (TileLayer)Enum.Parse(typeof(TileLayer), config.TileLayer);

                PositionInScene += new Vector3(0, 0, (int)layer * 1.0f + positionY * 0.1f);
            }
        }


        public void SetBoardPosition(int x, int y)
        {
            PositionInBoard = new Vector2(x, y);
        }

        public CubeAnim CubeAnimation
        {
            get
            {
                if (cubeAnim == null)
                {
                    cubeAnim = this.SceneObject.gameObject.GetComponent<CubeAnim>();                    
                }

                return cubeAnim;
            }
        }

        /// <summary>
        /// GetComponentInChildren also checks the scene object itself. When no tk2dSprite exists
        /// the result stays null and the search is retried on the next read.
        /// </summary>
        public Renderer SpriteRenderer
        {
            get
            {
                if( spriteRenderer == null )
                {
                    var childSprite = this.SceneObject.GetComponentInChildren<tk2dSprite>();
                    if ( childSprite != null )
                        spriteRenderer = childSprite.GetComponent<Renderer>();
                }
                return spriteRenderer;
            }
        }

        /// <summary>
        /// Packs a cell into one int as x*16+y, truncating fractions: (3,5) gives 53 and
        /// FromHash(53) gives back (3,5). The round trip holds only for non-negative coordinates
        /// with y below 16; (2,17) hashes to 49, which decodes as (3,1).
        /// </summary>
        public static int GetPositionHash(Vector2 val)
        {
            int x = (int)(val.x);
            int y = (int)(val.y);
            return x * 16 + y; //hash based on the board size
        }

        public int PositionHash
        {
            get
            {
                return GetPositionHash(_boardPosition);
            }
        }

        /// <summary>
        /// Inverts GetPositionHash with integer division and remainder by 16.
        /// </summary>
        public static Vector2 FromHash(int hash)
        {
            return new Vector2( hash / 16, hash % 16 ); //based on the board size
        }


        public string TypeName
        {
            get;
            protected set;
        }

        public Vector3 PositionInScene
        {
            get;
            set;
        }

        public List<MessageData> OutputMessageList
        {
            get;
            protected set;
        }

        /// <summary>
        /// Looks for a tk2dSprite on the scene object itself first and falls back to the Sprite
        /// child, caching whichever is found.
        /// </summary>
        public tk2dSprite cubeSprite
        {
            get
            {
                if( cubeSpriteObj == null )
                {
                    this.cubeSpriteObj = this.SceneObject.gameObject.GetComponent<tk2dSprite>();
                    if( cubeSpriteObj == null )
                        cubeSpriteObj = this.SceneObjectSprite.GetComponent<tk2dSprite>();
                }
                return cubeSpriteObj;
            }
        }


        public virtual void Update()
        {
        }


        /// <summary>
        /// Appends a DirectDestroyCube message whose Data is, in order, a score of 0, the board
        /// position and the cube type. Receivers read these by index, so the order must stay fixed.
        /// Nothing is removed here, only reported.
        /// </summary>
        public virtual void Destroy()
        {
            MessageData message = new MessageData();
            message.From = (int)MessageTypeEnum.GameObjectClass.Cube;
            message.To = (int)MessageTypeEnum.GameObjectClass.Move;
            message.EventType = (int)CubeEventType.DirectDestroyCube;

            List<object> data = new List<object>();
            data.Add(0); // Score
            data.Add(this.PositionInBoard);
            data.Add(this.Type);
            message.Data = data;
            this.OutputMessageList.Add(message);
        }

        /// <summary>
        /// Posts the same event type and payload as Destroy, with score 0.
        /// </summary>
        public virtual void DestroyNoScore()
        {
            MessageData message = new MessageData();
            message.From = (int)MessageTypeEnum.GameObjectClass.Cube;
            message.To = (int)MessageTypeEnum.GameObjectClass.Move;
            message.EventType = (int)CubeEventType.DirectDestroyCube;

            List<object> data = new List<object>();
            data.Add(0); // Score
            data.Add(this.PositionInBoard);
            data.Add(this.Type);
            message.Data = data;
            this.OutputMessageList.Add(message);
        }


        /// <summary>
        /// Uses the same payload layout as Destroy, marked with the InDirectDestroy event type.
        /// </summary>
        public virtual void InDirectDestroy()
        {
            MessageData message = new MessageData();
            message.From = (int)MessageTypeEnum.GameObjectClass.Cube;
            message.To = (int)MessageTypeEnum.GameObjectClass.Move;
            message.EventType = (int)CubeEventType.InDirectDestroy;

            List<object> data = new List<object>();
            data.Add(0); // Score
            data.Add(this.PositionInBoard);
            data.Add(this.Type);
            message.Data = data;
            this.OutputMessageList.Add(message);
        }


        public virtual void UpdateMove()
        {
        }

        public CubeType Type
        {
            get;
            set;
        }

        public int TypeId
        {
            get
            {
                return (int)this.Type;
            }
        }

        /// <summary>
        /// Replaces the list instead of clearing it, so a caller still holding the old list keeps
        /// the messages already in it.
        /// </summary>
        public void ClearOutputMessageList()
        {
            this.OutputMessageList = new List<MessageData>();
        }


        public virtual void Consequence()
        {

        }

        /***** SPECIFIC EVENT FUNCTION *****/

        public void PlayJellyFishAttack()
        {
            // Each part is looked up once under the cube sprite's transform and cached. A missing
            // path makes Find return null and the chained GetComponent call throw.
            if (bodySprite == null)
                bodySprite = cubeSprite.transform.Find("body/Sprite").GetComponent<tk2dAnimatedSprite>();
            if (up1 == null)
                up1 = cubeSprite.transform.Find("up/Anim/Sprite").GetComponent<tk2dAnimatedSprite>();
            if (up2 == null)
                up2 = cubeSprite.transform.Find("up/Anim2/Sprite2").GetComponent<tk2dAnimatedSprite>();
            if (right1 == null)
                right1 = cubeSprite.transform.Find("right/Anim/Sprite").GetComponent<tk2dAnimatedSprite>();
            if (right2 == null)
                right2 = cubeSprite.transform.Find("right/Anim2/Sprite2").GetComponent<tk2dAnimatedSprite>();
            if (down1 == null)
                down1 = cubeSprite.transform.Find("down/Anim/Sprite").GetComponent<tk2dAnimatedSprite>();
            if (down2 == null)
                down2 = cubeSprite.transform.Find("down/Anim2/Sprite2").GetComponent<tk2dAnimatedSprite>();
            if (left1 == null)
                left1 = cubeSprite.transform.Find("left/Anim/Sprite").GetComponent<tk2dAnimatedSprite>();
            if (left2 == null)
                left2 = cubeSprite.transform.Find("left/Anim2/Sprite2").GetComponent<tk2dAnimatedSprite>();
            if (bodyTint == null)
                bodyTint = cubeSprite.transform.Find("body/tint").GetComponent<Animation>();

            // Flashes the body, plays leftflash on the first and rightflash on the second arm
            // sprite of all four directions, and fades out the tint.
            this.bodySprite.Play("jellyflash");
            this.up1.Play("leftflash");
            this.up2.Play("rightflash");
            this.right1.Play("leftflash");
            this.right2.Play("rightflash");
            this.down1.Play("leftflash");
            this.down2.Play("rightflash");
            this.left1.Play("leftflash");
            this.left2.Play("rightflash");
            this.bodyTint.Play("FadeOut");
        }

        /// <summary>
        /// Shares the cached tint Animation with PlayJellyFishAttack, so either method can run
        /// first.
        /// </summary>
        public void JellyFishGlowing()
        {
            if (bodyTint == null)
                bodyTint = cubeSprite.transform.Find("body/tint").GetComponent<Animation>();
            this.bodyTint.Play("JellyfishGlowing");
        }
    }
}
