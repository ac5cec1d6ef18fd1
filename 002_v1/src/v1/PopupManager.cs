/*
 * Keeps a stack of open popups, newest first, and spawns them from prefabs under Resources/Popups,
 * sets their depth, sends input to the top one and tears them down. A per-type status keyed by
 * prefab name lets only one live instance of a type through the ordinary spawn paths: a spawn sets
 * it false, and Update sets it back to true once that popup has finished destroying. Closing
 * happens in two steps: DespawnPopup starts a popup's close, and Update later destroys the popup
 * and drops it from the stack. When the stack empties, Update also clears every shadow and
 * messages the scene manager. Shadows are backing objects that the special spawns create beside a
 * popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace v1
{
    /// <summary>
    /// Reached through inst, and also answers messages addressed to MANAGER_POP through
    /// MessageReciever.
    /// </summary>
    public class PopupManager : MessageHandler
    {

        public static float delayShowingButton = 0.5f;
 
        public event System.Action<BasePopup> OnPopupOpen;
    
        /// <summary>
        /// Set in Awake to the instance that is kept across scene loads.
        /// </summary>
        public static PopupManager inst;
        public Transform popupShadowPrefab;
        public Transform[] popupPrefab;

        /// <summary>
        /// When true, every spawn method returns before creating anything, so type statuses,
        /// shadows and the stack are left unchanged.
        /// </summary>
        public bool blockNewPopups = false;

        private List<GameObject> shadows;
        /// <summary>
        /// Open popups with the most recent at index 0; a popup that is closing stays here until
        /// Update sees it finish.
        /// </summary>
        private List<BasePopup> popups;
        /// <summary>
        /// Scratch list for Update, because popups can't be changed while it is being enumerated.
        /// </summary>
        private List<BasePopup> desPopups;
        /// <summary>
        /// Links a shadow to the popup it was spawned with, so DespawnPopup can remove that exact
        /// shadow.
        /// </summary>
        private Dictionary<BasePopup, GameObject> shadowPopups;

        /// <summary>
        /// Prefabs loaded from Resources, cached so each type is loaded at most once.
        /// </summary>
        private Dictionary<POPUP_TYPE, GameObject> loadedPopups;
        /// <summary>
        /// Keyed by POPUP_TYPE name: true means the type may spawn again, false means an instance
        /// is live, and an absent key counts as true.
        /// </summary>
        private Dictionary<string, bool> _popupSpawnStatus;

        /// <summary>
        /// Depth of the first popup; each live popup pushes the next one 20 further negative, e.g.
        /// with two live popups a new one sits at z -140.
        /// </summary>
        private const float POPUP_Z_START = -100f;
        private const float POPUP_Z_GAP = -20f;

        /// <summary>
        /// inst is set here but the collections only in Start, so spawn or query calls made before
        /// Start runs find them null.
        /// </summary>
        private void Awake()
        {
            StatusText.AddStatusText("PopupManager.Awake");

            inst = this;
            DontDestroyOnLoad(this);
        }

        void Start()
        {
            StatusText.AddStatusText("PopupManager.Start");

            popups = new List<BasePopup>();
            desPopups = new List<BasePopup>();
            shadows = new List<GameObject>();
            shadowPopups = new Dictionary<BasePopup, GameObject>();
            loadedPopups = new Dictionary<POPUP_TYPE, GameObject>();
            _popupSpawnStatus = new Dictionary<string, bool>();
        }

        /// <summary>
        /// Popups whose close has finished are destroyed and gathered in a first pass, then removed
        /// from the stack in a second pass.
        /// </summary>
        void Update()
        {
            foreach (BasePopup popup in popups)
            {
                if (popup.IsFinishedDestroy())
                {
                    Destroy(popup.gameObject);
                    desPopups.Add(popup);
                }
            }

            foreach (BasePopup popup in desPopups)
            {
                popups.Remove(popup);
                // Once the stack is empty, every shadow, linked or loose, is destroyed, and the
                // scene manager gets a message with event type 0.
                if (popups.Count == 0)
                {
                    if (shadows.Count > 0)
                    {
                        for (var i = 0; i < shadows.Count; i++)
                            Destroy(shadows[i]);

                        shadows.Clear();
                        shadowPopups.Clear();
                    }
                    MessageData newData = new MessageData();
                    newData.EventType = 0;
                    newData.From = MessageData.DESTINATION_TYPE.MANAGER_POP;
                    newData.To = MessageData.DESTINATION_TYPE.MANAGER_SCENE;
                    SceneManager.inst.PushMessageData(newData);
                }

                // Unity names instances after their prefab with "(Clone)" appended, so this
                // recovers the type name used as the status key and lets that type spawn again.
                string popupName = popup.name.Substring(0,popup.name.IndexOf ("(Clone)"));
                if (_popupSpawnStatus.ContainsKey (popupName)) 
                {
                    if (_popupSpawnStatus [popupName] == false)
                    {
                        _popupSpawnStatus[popupName] = true;
                    }
                }

            }
            desPopups.Clear();
        }

        public bool IsClean()
        {
            return (popups.Count == 0);
        }

        /// <summary>
        /// True when the type has never been spawned or its last instance has finished destroying.
        /// </summary>
        public bool CanSpawnPopup( POPUP_TYPE type )
        {
            string popupPrefab = type.ToString();
            
            if(_popupSpawnStatus.ContainsKey(popupPrefab))
            {
                return _popupSpawnStatus[popupPrefab];
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// This will spawn the popup after a seconds has passed 
        /// </summary>
        public void SpawnPopupDelayed(float seconds, POPUP_TYPE type, string param = "", System.Action<string> callback = null)
        {
            StartCoroutine(SpawnDelayed(seconds, type, param, callback));
        }

        /// <summary>
        /// The block flag and the type status are checked only when the delay ends, inside
        /// SpawnPopup, so a delayed request can still be refused and its result is discarded; no
        /// display type is passed on.
        /// </summary>
        IEnumerator SpawnDelayed(float seconds, POPUP_TYPE type, string param = "", System.Action<string> callback = null)
        {
            yield return new WaitForSeconds(seconds);
            SpawnPopup(type, param, callback);
        }

        /// <summary>
        /// Loads and caches the prefab, then spawns only if the type's status allows it, setting
        /// the status to false first; if the type is already live, it returns null and creates
        /// nothing.
        /// </summary>
        public BasePopup SpawnPopup(POPUP_TYPE type, string param = "", System.Action<string> callback = null, JCCustomEvents.DisplayType? displayType = null)
        {
            // A blocked spawn leaves the type's status as it was.
            if (blockNewPopups)
            {
                return null;
            }
            string popupPrefab = type.ToString();
            if (!loadedPopups.ContainsKey(type))
            {
                // The path is "Popups/" plus the enum name, so each POPUP_TYPE needs a prefab of
                // that name in Resources.
                loadedPopups.Add(type, Resources.Load("Popups/" + popupPrefab, typeof(GameObject)) as GameObject);
            }
            Transform prefab = loadedPopups[type].transform;

            if (_popupSpawnStatus.ContainsKey (popupPrefab)) 
            {
                if (_popupSpawnStatus [popupPrefab] == true) 
                {
                    _popupSpawnStatus[popupPrefab] = false;
                    return SpawnPopup (prefab, param, callback, displayType);
                }
                else 
                {
                    return null;
                }
            } 
            else 
            {
                _popupSpawnStatus.Add (popupPrefab, false);
                return SpawnPopup (prefab, param, callback, displayType);
            }


        }

        /// <summary>
        /// Spawns even when an instance of the type is live; the status is still left false, so
        /// ordinary spawns of that type wait for a destroy.
        /// </summary>
        public BasePopup ForceSpawnPopup(POPUP_TYPE type, string param = "", System.Action<string> callback = null)
        {
            if (blockNewPopups)
            {
                return null;
            }
            string popupPrefab = type.ToString();
            if (!loadedPopups.ContainsKey(type))
            {
                loadedPopups.Add(type, Resources.Load("Popups/" + popupPrefab, typeof(GameObject)) as GameObject);
            }
            Transform prefab = loadedPopups[type].transform;
            
            if (_popupSpawnStatus.ContainsKey (popupPrefab)) 
            {
                if (_popupSpawnStatus [popupPrefab] == true) 
                {
                    _popupSpawnStatus[popupPrefab] = false;
                }
            }
            else 
            {
                _popupSpawnStatus.Add(popupPrefab, false);
            }
            
            return SpawnPopup(prefab, param, callback);
        }

        public BasePopup SpawnPopup(Transform prefab, string param = "", System.Action<string> callback = null, JCCustomEvents.DisplayType? displayType = null)
        {
            if (blockNewPopups)
            {
                return null;
            }
            
            // x and y are the screen centre divided by Main.APP_SCALE; only popups not already
            // closing count toward depth, so a closing popup frees its layer.
            Vector3 worldPoint = new Vector3(Screen.width / 2 / Main.APP_SCALE, Screen.height / 2 / Main.APP_SCALE, POPUP_Z_START + popups.FindAll(m => !m.toDestroy).Count * POPUP_Z_GAP);
            Transform transform = Instantiate(prefab, worldPoint, Quaternion.identity) as Transform;
            // The parent is set before localPosition, so the same point becomes a position inside
            // the current scene, and the scale is reset to one.
            transform.parent = SceneManager.inst.currentScene.transform;

            transform.transform.localScale = Vector3.one;
            transform.transform.localPosition = worldPoint;

            BasePopup popup = transform.GetComponent<BasePopup>();
            // Init gets the param before UpdateLayout runs; the display type and callback are
            // attached afterwards.
            popup.Init(param);
            popup.UpdateLayout();

            popup.DisplayType = displayType;
            popup.AddCallback(callback);

            // Inserting at the front makes this popup the one ProcessInput feeds.
            popups.Insert(0, popup);
            if (OnPopupOpen != null)
            {
                OnPopupOpen(popup);
            }

            JCGenericEvents.Inst().OpenPopup(popup);
            return popup;
        }

        /// <summary>
        /// Uses the same per-type gating as SpawnPopup, but creates a shadow first; when the type
        /// is live, nothing is created and null is returned.
        /// </summary>
        public BasePopup SpawnSpecialPopup(POPUP_TYPE type, string param = "", System.Action<string> callback = null, bool masking = false)
        {
            // A blocked spawn makes no shadow either.
            if (blockNewPopups)
            {
                return null;
            }
            // The shadow's depth is 10 greater than the popup's, e.g. with no live popups the
            // shadow sits at -90 and the popup at -100.
            Vector3 worldPoint = new Vector3(Screen.width / 2 / Main.APP_SCALE, Screen.height / 2 / Main.APP_SCALE, (POPUP_Z_START + 10) + popups.FindAll(m => !m.toDestroy).Count * POPUP_Z_GAP);

            string popupPrefab = type.ToString();

            BasePopup popup = null;
            if (_popupSpawnStatus.ContainsKey (popupPrefab)) 
            {
                if (_popupSpawnStatus [ popupPrefab ] == true) 
                {
                    Transform shadow = Instantiate(popupShadowPrefab, worldPoint, Quaternion.identity) as Transform;
                    shadow.parent = SceneManager.inst.currentScene.transform;
                    if(masking)
                    {
                        // With masking, the shadow is moved onto the INTERFACE_MSERVER_LAYER
                        // layer.
                        shadow.gameObject.layer = MessageData.INTERFACE_MSERVER_LAYER;
                    }
                    shadows.Add(shadow.gameObject);
                    // The shadow is counted in shadows before the popup spawns, and linked to the
                    // popup afterwards.
                    popup = SpawnPopup(type, param, callback);
                    // The shadow is linked to its popup so DespawnPopup removes exactly that
                    // shadow.
                    shadowPopups.Add(popup, shadow.gameObject);

                    shadow.localPosition = worldPoint;
                }
            } 
            else 
            {
                Transform shadow = Instantiate(popupShadowPrefab, worldPoint, Quaternion.identity) as Transform;
                shadow.parent = SceneManager.inst.currentScene.transform;
                if(masking)
                {
                    shadow.gameObject.layer = MessageData.INTERFACE_MSERVER_LAYER;
                }
                shadows.Add(shadow.gameObject);
                popup = SpawnPopup(type, param, callback);
                shadowPopups.Add(popup, shadow.gameObject);
                
                shadow.localPosition = worldPoint;
            }

            return popup;
        }

        /// <summary>
        /// Works like SpawnSpecialPopup but calls ForceSpawnPopup, and the shadow uses the popup's
        /// own depth rather than 10 greater; when the type's status is false, no shadow or popup is
        /// made.
        /// </summary>
        public void ForceSpawnSpecialPopup(POPUP_TYPE type, string param = "", System.Action<string> callback = null, bool masking = false)
        {
            if (blockNewPopups)
            {
                return;
            }
            Vector3 worldPoint = new Vector3(Screen.width / 2 / Main.APP_SCALE, Screen.height / 2 / Main.APP_SCALE, POPUP_Z_START + popups.FindAll(m => !m.toDestroy).Count * POPUP_Z_GAP);

            string popupPrefab = type.ToString();
            
            if (_popupSpawnStatus.ContainsKey(popupPrefab))
            {
                if (_popupSpawnStatus[popupPrefab] == true)
                {
                    Transform shadow = Instantiate(popupShadowPrefab, worldPoint, Quaternion.identity) as Transform;
                    shadow.parent = SceneManager.inst.currentScene.transform;
                    if(masking)
                    {
                        shadow.gameObject.layer = MessageData.INTERFACE_MSERVER_LAYER;
                    }
                    shadows.Add(shadow.gameObject);
                    shadowPopups.Add(ForceSpawnPopup(type, param, callback), shadow.gameObject);
                }
            }
            else
            {
                Transform shadow = Instantiate(popupShadowPrefab, worldPoint, Quaternion.identity) as Transform;
                shadow.parent = SceneManager.inst.currentScene.transform;
                if(masking)
                {
                    shadow.gameObject.layer = MessageData.INTERFACE_MSERVER_LAYER;
                }
                shadows.Add(shadow.gameObject);
                shadowPopups.Add(ForceSpawnPopup(type, param, callback), shadow.gameObject);
            }
        }

        public bool AreActivePopups()
        {
            return popups.Count != 0;
        }

        /// <summary>
        /// Gives the same answer as CanSpawnPopup: true unless an instance of the type is tracked
        /// as live.
        /// </summary>
        public bool CheckIsGameCanPause(POPUP_TYPE type)
        {
            bool isGameCanPause = false;
            string popupPrefab = type.ToString();
            if (_popupSpawnStatus.ContainsKey (popupPrefab)) 
            {
                if (_popupSpawnStatus [ popupPrefab ] == true) 
                {
                    isGameCanPause = true;
                }
            }
            else 
            {
                isGameCanPause = true;
            }

            return isGameCanPause;
        }

        /// <summary>
        /// Only the newest popup gets input, and any open popup claims the input even if its own
        /// handler ignores it.
        /// </summary>
        public bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
        {
            if (popups.Count > 0)
            {
                popups[0].ProcessInput(pressed, hold, released, ray);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The popup is only asked to close here; it leaves the stack later in Update, so
        /// popups.Count still includes it below.
        /// </summary>
        public void DespawnPopup(BasePopup popup, bool forceClose = false, bool clearShadow = false)
        {
            JCGenericEvents.Inst().ClosePopup(popup);
            
            if (forceClose)
                popup.ForceDespawnPopup();
            else
                popup.DespawnPopup();

            if (shadowPopups.ContainsKey(popup))
            {
                shadows.Remove(shadowPopups[popup]);
                Destroy(shadowPopups[popup]);
                shadowPopups.Remove(popup);
            }
            else if (shadows.Count > 0)
            {
                // For a popup with no linked shadow, the newest loose shadow is removed when
                // clearShadow is set or when popups and shadows are equal in count, e.g. 2 popups
                // and 2 shadows removes the last shadow.
                if (clearShadow || popups.Count == shadows.Count)
                {
                    Destroy(shadows[shadows.Count - 1]);
                    shadows.RemoveAt(shadows.Count - 1);
                }
            }
        }

        /// <summary>
        /// Popups flagged dontDestroyOnLoad stay open, but every shadow is destroyed and unlinked
        /// regardless.
        /// </summary>
        public void DespawnAllPopup()
        {
            foreach (BasePopup popup in popups)
            {
                if (!popup.dontDestroyOnLoad)
                {
                    JCGenericEvents.Inst().ClosePopup(popup);
                    popup.DespawnPopup();
                }
            }

            if (shadows.Count > 0)
            {
                foreach (GameObject s in shadows)
                {
                    Destroy(s);
                }
                shadows.Clear();
                shadowPopups.Clear();
            }
        }

        /// <summary>
        /// Closes every popup, dontDestroyOnLoad ones included, through their force path.
        /// </summary>
        public void ForceDespawnAllPopup()
        {
            foreach (BasePopup popup in popups)
            {
                JCGenericEvents.Inst().ClosePopup(popup);
                popup.ForceDespawnPopup();
            }

            if (shadows.Count > 0)
            {
                foreach (GameObject s in shadows)
                {
                    Destroy(s);
                }
                shadows.Clear();
                shadowPopups.Clear();
            }
        }

        public void SetTextAllPopup()
        {
            foreach (BasePopup popup in popups)
            {
                popup.SetAllText();
            }
        }

        /// <summary>
        /// Any message addressed to MANAGER_POP is reported as handled, even one whose event type
        /// has no case; spawn requests read the type from Data[0].
        /// </summary>
        public override bool MessageReciever(MessageData data)
        {
            if (data.To == MessageData.DESTINATION_TYPE.MANAGER_POP)
            {
                switch (data.EventType)
                {
                    case MessageData.REQ_SPAWN_POPUP:
                        SpawnPopup((POPUP_TYPE)data.Data[0]);
                        break;
                    case MessageData.REQ_SPAWN_SEPCIAL_POPUP:
                        SpawnSpecialPopup((POPUP_TYPE)data.Data[0]);
                        break;
                    case MessageData.REQ_DESPAWN_POPUP_ALL:
                        DespawnAllPopup();
                        break;
                }
                return true;
            }
            return false;
        }

        // for activating again when resume game
        public void RefreshAllPopup()
        {
            foreach (BasePopup popup in popups)
            {
                popup.ReStartPopup();
            }
        }

        /// <summary>
        /// Closes the first CircleLoaderPopup found, clearing a loose shadow with it, and returns
        /// whether one was found; at most one is closed per call.
        /// </summary>
        public bool DespawnCircleLoadingPopup()
        {
            foreach (BasePopup popup in popups)
            {
                if (popup.GetComponent<CircleLoaderPopup>() != null)
                {
                    DespawnPopup(popup, false, true);
                    return true;
                }
            }

            return false;
        }


        public void OpenMaintenanceWindow(string retryTime)
        {
            SpawnPopup(POPUP_TYPE.MaintenancePopup, retryTime);
        }

        /// <summary>
        /// The flag keeps this popup open through DespawnAllPopup; if the spawn is blocked or the
        /// type is already live, the result is null and nothing is flagged.
        /// </summary>
        public void OpenForceUpdateWindow()
        {
            BasePopup popup = SpawnPopup(POPUP_TYPE.ForceUpdatePopup);

            if (popup != null) popup.dontDestroyOnLoad = true;
        }
    }


}
