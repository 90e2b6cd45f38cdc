using System;
using UnityEngine;

namespace Carrot
{
    /// <summary>
    /// Allows the game to spawn and unspawn the cheat menu via editor actions
    /// or device input.  
    /// Device actions are ignored if the game is run in the editor.
    /// Editor actions are ignored if the game is run on device or in a build.
    /// </summary>
    [AddComponentMenu( "Carrot/Cheats/Cheat Menu Spawner" )]
    public class CheatMenuSpawner : MonoBehaviour
    {
        /// <summary>
        /// Hardware based input reasons for spawning the cheat viewer while running on a device.
        /// </summary>
        public enum CheatSpawnDeviceReason
        {
            /// <summary>
            /// None creates no gesture processor and never opens the menu on a device.
            /// </summary>
            None,
            FourTouch,
            SwipeAcrossTopFullyToLeft,
            SwipeAcrossTopFullyToRight,
            SwipeUpFull,
            SwipeDownFull,
        };

        /// <summary>
        /// OS-based event reasons for spawning the cheat viewer while running in the unity editor.
        /// </summary>
        public enum CheatSpawnEditorReason
        {
            /// <summary>
            /// The mouse buttons used are 1 for right and 2 for middle, per Unity's Input
            /// numbering.
            /// </summary>
            RightClick,
            MiddleClick,
        };

        /// <summary>
        /// Used off device; on Android and iPhone only SpawnDeviceReason is checked.
        /// </summary>
        [SerializeField]
        public CheatSpawnEditorReason SpawnEditorReason;


        /// <summary>
        /// Alternative to SpawnEditorReason, specifying a keycode
        /// allows you to override the mouse click.
        /// </summary>
        public KeyCode SpawnEditorReasonKey;

        /// <summary>
        /// when the keycode becomes active (if used), we'll call an event
        /// </summary>
        bool SpawnEditorReasonKeyPressed;

        /// <summary>
        /// Allows the code to spawn the cheat menu if not in debug mode.  default is false.
        /// </summary>
        public bool AllowInRelease;

        /// <summary>
        /// The reason for spawning the cheat menu if running on a device.
        /// </summary>
        [SerializeField]
        public CheatSpawnDeviceReason SpawnDeviceReason = CheatSpawnDeviceReason.FourTouch;

        /// <summary>
        /// Allow the cheat menu to despawn when running in the Editor.
        /// </summary>
        public bool CloseEditorByReason;

        /// <summary>
        /// Allow the cheat menu to despawn when running on a device.
        /// </summary>
        public bool CloseDeviceByReason;

        /// <summary>
        /// The cheat menu prefab to spawn.
        /// </summary>
        public GameObject CheatMenuPrefab;

        /// <summary>
        /// Keeps track of spawned object.
        /// </summary>
        GameObject CheatMenuSpawnedObject;

        /// <summary>
        /// Supports spawn and despawn gestures, just a couple others
        /// are supported.
        /// </summary>
        GestureSwipe GestureActiveProcessor;

        /// <summary>
        /// The gesture processor is built only on devices; elsewhere it stays null and only editor
        /// input is tested.
        /// </summary>
        private void Awake()
        {
            if ( IsRunningOnDevice() )
            {
                CreateGestureProcessorForReason( SpawnDeviceReason );
            }
        }

        /// <summary>
        /// This function provides a way of adjusting gesture processing based and
        /// allows these methods to catch more gesture types in the future.
        /// </summary>
        /// <param name="reason"></param>
        private void CreateGestureProcessorForReason( CheatSpawnDeviceReason reason )
        {
            // Horizontal swipes need 80% of screen width inside the top quarter of the screen (y
            // 0.75 to 1.0).
            if (reason == CheatSpawnDeviceReason.SwipeAcrossTopFullyToLeft ||
                reason == CheatSpawnDeviceReason.SwipeAcrossTopFullyToRight)
            {
                GestureActiveProcessor = new GestureSwipe();
                GestureActiveProcessor.SetSwipeMinScreenLength( 0.8f, 0.0f );
                GestureActiveProcessor.SwipeThicknessAllowed = 0.2f;
                GestureActiveProcessor.SetActiveScreenRegion( new Rect(0.0f,0.75f,1.0f,0.25f) );
            }
            else if (reason == CheatSpawnDeviceReason.SwipeUpFull ||
                    reason == CheatSpawnDeviceReason.SwipeDownFull)
            {
                // Vertical swipes need 80% of screen height and may start anywhere.
                GestureActiveProcessor = new GestureSwipe();
                GestureActiveProcessor.SetSwipeMinScreenLength( 0.0f, 0.8f );
                GestureActiveProcessor.SwipeThicknessAllowed = 0.1f;
            }
        }

        private void Update()
        {
            // Only one of spawn or close is tested per frame, so one input cannot open and close
            // in the same frame.
            if ( CheatMenuSpawnedObject == null )
            {
                if ( CanSpawnMenu() )
                    SpawnCheatMenu();                
            }
            else
            {
                if ( CanUnspawnMenu() )
                    CloseCheatMenu();
            }
        }

        /// <summary>
        /// Allows manual spawning of a menu.
        /// </summary>
        public void SpawnCheatMenu()
        {
            if (CheatMenuPrefab == null)
            {
                return;
            }

            CheatMenuSpawnedObject = Instantiate( CheatMenuPrefab );
            // Parented with worldPositionStays false, so the prefab keeps its own local layout
            // under this object.
            CheatMenuSpawnedObject.transform.SetParent( transform, false );
        }

        /// <summary>
        /// Allows manual despawning of the cheat menu.
        /// </summary>
        void CloseCheatMenu()
        {
            // Unity destroys at frame end and the reference then compares equal to null, which
            // lets Update spawn again later.
            Destroy( CheatMenuSpawnedObject );
        }

        /// <summary>
        /// Allows for the unspawning of the menu.  If your menu
        /// spawn won't work because the closing mechanism uses the same
        /// input, then the UI can handle closing itself.
        /// </summary>
        /// <returns></returns>
        bool CanUnspawnMenu()
        {
            // Outside debug builds the menu can be opened and closed only with AllowInRelease set.
            if (AllowInRelease == false && Debug.isDebugBuild == false)
            {
                return false;
            }

            // The same input opens and closes the menu, so the Close flags decide whether that
            // input is allowed to close it.
            if ( IsRunningOnDevice() )
            {
                if ( CloseDeviceByReason )
                    return TestDeviceReason();
            }
            else
            {
                if ( CloseEditorByReason )
                    return TestEditorReason();
            }

            return false;
        }

        /// <summary>
        /// Allows for the spawning of the menu.  If your menu
        /// spawn won't work because the closing mechanism uses the same
        /// input, then the UI can handle closing itself.
        /// </summary>
        /// <returns></returns>
        bool CanSpawnMenu()
        {
            if (AllowInRelease == false && Debug.isDebugBuild == false)
            {
                return false;
            }

            return CheckInputConditions();
        }

        /// <summary>
        /// Essentially tells the code what to do in the editor or device
        /// based upon what was selected in the editor.
        /// </summary>
        /// <returns></returns>
        bool CheckInputConditions()
        {
            if ( IsRunningOnDevice() )
            {
                return TestDeviceReason();
            }

            return TestEditorReason();
        }

        /// <summary>
        /// This is used to detect if we're running on a device or on a computer
        /// via the Unity editor.
        /// </summary>
        /// <returns></returns>
        bool IsRunningOnDevice()
        {
            // Only Android and iPhone count as devices; desktop builds use the editor mouse and
            // key rules.
            return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
        }

        /// <summary>
        /// This handles the device input conditions for spawning and despawning
        /// the menu.  
        /// </summary>
        /// <returns></returns>
        bool TestDeviceReason()
        {
            switch ( SpawnDeviceReason )
            {
                case CheatSpawnDeviceReason.FourTouch:
                    {
                        // Opens while exactly four touches are down; with CloseDeviceByReason the
                        // same hold would also close the menu on a later frame.
                        if ( Input.touchCount == 4 )
                            return true;
                    }
                    break;
                case CheatSpawnDeviceReason.SwipeAcrossTopFullyToLeft:
                    {
                        // GestureUpdate advances the gesture state, so it is called at most once
                        // per frame through this switch.
                        if ( GestureActiveProcessor.GestureUpdate() == GestureSwipe.Direction.Left )
                            return true;
                    }
                    break;
                case CheatSpawnDeviceReason.SwipeAcrossTopFullyToRight:
                    {
                        if ( GestureActiveProcessor.GestureUpdate() == GestureSwipe.Direction.Right )
                            return true;
                    }
                    break;
                case CheatSpawnDeviceReason.SwipeUpFull:
                    {
                        if ( GestureActiveProcessor.GestureUpdate() == GestureSwipe.Direction.Up )
                            return true;
                    }
                    break;
                case CheatSpawnDeviceReason.SwipeDownFull:
                    {
                        if ( GestureActiveProcessor.GestureUpdate() == GestureSwipe.Direction.Down )
                            return true;
                    }
                    break;
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// This handles the editor input conditions for spawning and despawning
        /// the menu.  
        /// </summary>
        /// <returns></returns>
        bool TestEditorReason()
        {
            // A key press recorded in OnGUI is used once here and then cleared, so it fires on
            // only one frame.
            if(SpawnEditorReasonKeyPressed)
            {
                SpawnEditorReasonKeyPressed = false;
                return true;
            }

            switch ( SpawnEditorReason )
            {
                case CheatSpawnEditorReason.MiddleClick:
                    {
                        if ( Input.GetMouseButtonDown( 2 ) )
                            return true;
                    }
                    break;
                case CheatSpawnEditorReason.RightClick:
                    {
                        if ( Input.GetMouseButtonDown( 1 ) )
                            return true;
                    }
                    break;
                default:
                    break;
            }

            return false;
        }

        private void OnGUI()
        {
            if (Event.current == null)
            {
                return;
            }

            // KeyUp is used, so the action runs on release; Update reads the flag on a following
            // frame.
            if (Event.current.type.Equals( EventType.KeyUp ) )
            {
                if (Event.current.keyCode == SpawnEditorReasonKey)
                {
                    SpawnEditorReasonKeyPressed = true;
                }
            }
        }
    }
}
