/*
 * Holds one screen's runtime state: the LoadableScreen it wraps, its root GameObject under the
 * context view, and its loading and fade flags. The load methods create the root when needed and
 * clear NeedsToLoad. Destroy removes the root and sets NeedsToLoad again, and SetIsInteractive
 * switches input on the root and notifies the wrapped screen.
 */
using BravoNor.Game;
using TouchScript.Layers;
using UnityEngine;

namespace BravoNor
{
    public class ScreenRequest
    {
        // NOTE - MUST match the name in the root screen prefab. Needed for automation.
        private const string ROOT_OBJECT_NAME = "ScreenRoot";

        public BravoNor.Common.LoadableScreen Request;
        public GameObject RootGameObject;
        public string Name;
        public GameObject ContextView;
        /// <summary>
        /// Cleared when a load starts and set again by Destroy; ScreenTransition applies the
        /// outgoing screen's inactive HUD only when this is false.
        /// </summary>
        public bool NeedsToLoad = true;
        public bool HasFade = true;

        public void CreateRootGameObject(string screenName)
        {
            GameObject rootGameObject = new GameObject(ROOT_OBJECT_NAME);
            rootGameObject.name = screenName;
            rootGameObject.AddComponent<BravoNor.Common.ScreenRoot>();
            CanvasGroup canvasGroup = rootGameObject.AddComponent<CanvasGroup>();
            canvasGroup.alpha = 0.0f;

            // ContextView must be set first; ScreenRequestFactory assigns it before calling this.
            rootGameObject.transform.parent = this.ContextView.transform;

            RootGameObject = rootGameObject;
        }

        public System.Collections.IEnumerator LoadScreenAsync( ResourceInstantiator loader, System.Action onLoadedCallback, System.Action onScreenReadyAction )
        {
            // Cleared before the load runs, so the flag already reads false while loading is still
            // in progress.
            NeedsToLoad = false;

            if ( RootGameObject == null )
            {
                CreateRootGameObject( Name );
            }

            // Returns the wrapped screen's enumerator for the caller to run.
            return Request.LoadScreenAsync( loader, RootGameObject, onLoadedCallback, onScreenReadyAction );
        }

        public virtual void LoadScreen( ResourceInstantiator loader, System.Action onScreenReadyAction )
        {
            NeedsToLoad = false;

            if ( RootGameObject == null )
            {
                CreateRootGameObject( Name );
            }

            Request.LoadScreenBlocking( loader, RootGameObject, onScreenReadyAction );
        }

        public void Destroy()
        {
            if ( RootGameObject != null )
            {
                // The wrapped screen is told before its root is deactivated and destroyed; with no
                // root, OnDestroy is not called.
                Request.OnDestroy();

                RootGameObject.SetActive( false );
                GameObject.Destroy( RootGameObject );
                RootGameObject = null;
            }

            // Runs even without a root, so a destroyed request can be loaded again.
            NeedsToLoad = true;
        }

        public virtual void SetIsInteractive(bool isInteractive)
        {
            if ( null != RootGameObject )
            {
                RootGameObject.GetComponent<BravoNor.Common.ScreenRoot>().Interactive = isInteractive;
                RootGameObject.GetComponent<CanvasGroup>().interactable = isInteractive;
                RootGameObject.GetComponent<CanvasGroup>().blocksRaycasts = isInteractive;

                // The main camera's CameraLayer is enabled only when the screen wants TouchScript
                // and is becoming interactive; in every other case it is disabled.
                bool shouldDisableTouchScriptInputTracking = Request.WantsTouchScript() && isInteractive;
                if (Camera.main.GetComponent<CameraLayer>() != null)
                {
                    Camera.main.GetComponent<CameraLayer>().enabled = shouldDisableTouchScriptInputTracking;
                }

            }

            // The wrapped screen is notified even when no root exists yet.
            if ( isInteractive )
            {
                Request.OnScreenInteractive();
            }
            else
            {
                Request.OnScreenNotInteractive();
            }
        }
        
        public override string ToString()
        {
            return $"ScreenRequest[ HasFade: {HasFade}, Name: {Name}, NeedsToLoad: {NeedsToLoad}, Request: {Request} ]";
        }
    }
}
