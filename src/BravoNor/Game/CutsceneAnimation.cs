/*
 * Effect animation that plays a cutscene prefab. PreloadPrefab starts an async load; if the
 * animation is started before the load finishes, OnStarted only records the request and the load
 * callback starts it. Starting instantiates the prefab under the context view, hooks the view's
 * complete and yield signals, copies the configured telemetry events onto the view and fires the
 * enter trigger. It also reports the start funnel event and enters full screen when the view hides
 * the top HUD. Completion leaves full screen, reports the end event and destroys the instance,
 * while a yield request makes CanYield true before completion.
 */
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.CopernicusEvents;
using BravoNor.Game;
using BravoNor.Progression;
using strange.extensions.context.api;
using UnityEngine;

namespace BravoNor.Game
{
    public class CutsceneAnimation : EffectAnimation
    {
        [Inject]
        public ObjectLifecycleManager ObjectLifecycleManager { private get; set; }

        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        [Inject]
        public GameObjectInstantiator GameObjectInstantiator { private get; set; }

        [Inject]
        public FunnelProgressTracker FunnelProgressTracker { private get; set; }

        [Inject]
        public SoundManagerInterface SoundManager { private get; set; }

        [Inject]
        public FullScreenAnimationModel CardAnimationModel { private get; set; }

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { private get; set; }

        private const string PREFAB_PATH = "Prefabs/";
        private const string VIEW_YIELD_AUDIO_EVENT = "Play_AutoGUI_Cutscene_Click";

        /// <summary>
        /// Must be set before PreloadPrefab, which reads its asset path.
        /// </summary>
        public CutsceneEventConfig Config;
        private bool IsComplete = false;
        private bool Yielding = false;

        private CutsceneViewComponent View;
        private GameObject AnimResource;
        private GameObject AnimInstance;
        /// <summary>
        /// Set when OnStarted runs before the prefab has loaded, and read by OnCutsceneLoaded.
        /// </summary>
        private bool StartRequestedWhileLoading;
        private ResourceLoadRequest ResourceLoadRequest;

        public virtual void PreloadPrefab()
        {
            // The path is the fixed prefix plus the configured asset path; for example, an
            // AssetPath of "Intro" loads "Prefabs/Intro".
            ResourceLoadRequest = ResourceLoader.LoadResourceAsync<GameObject>(PREFAB_PATH + Config.AssetPath, OnCutsceneLoaded);
        }

        private void OnCutsceneLoaded(GameObject cutsceneResource)
        {
            AnimResource = cutsceneResource;
            // Clearing the request is part of what lets IsViewLoaded report true from here on.
            ResourceLoadRequest = null;

            if (StartRequestedWhileLoading)
            {
                StartAnimation();
            }
        }

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return Yielding;
        }

        protected override void OnStarted()
        {
            if (IsViewLoaded())
            {
                StartAnimation();
            }
            else
            {
                StartRequestedWhileLoading = true;
            }
        }

        private bool IsViewLoaded()
        {
            // True only when no request is pending and a resource is held.
            return ResourceLoadRequest == null && AnimResource != null;
        }

        private void StartAnimation()
        {
            AnimInstance = GameObjectInstantiator.InstantiatePrefabWithoutContextAdd(AnimResource, ContextView);

            View = AnimInstance.GetComponentInChildren<CutsceneViewComponent>();
            View.GetCompleteSignal().AddListener(HandleViewComplete);
            View.GetYieldSignal().AddListener(HandleEarlyYield);
            // The config stores these events as ints; they are cast back to the enum here.
            View.StartFunnelEvent = (CopernicusFunnelEventsVersionThree)Config.StartTelemetryEvent;
            View.EndFunnelEvent = (CopernicusFunnelEventsVersionThree)Config.EndTelemetryEvent;

            View.SendTrigger(AnimatorParameters.EnterTrigger);

            var startEvent = View.StartFunnelEvent;
            // NoEventsCompleted is treated as no start event, so nothing is reported for it.
            if (startEvent.HasValue && startEvent.Value != CopernicusFunnelEventsVersionThree.NoEventsCompleted)
            {
                FunnelProgressTracker.CompleteEvent(View.StartFunnelEvent.Value);
            }

            if (View.HidesTopHud)
            {
                CardAnimationModel.StartFullScreen();
            }
        }

        private void HandleViewComplete()
        {
            // Mirrors the StartFullScreen call made when the animation started.
            if (View.HidesTopHud)
            {
                CardAnimationModel.StopFullscreen();
            }

            IsComplete = true;

            if (View.EndFunnelEvent.HasValue)
            {
                FunnelProgressTracker.CompleteEvent(View.EndFunnelEvent.Value);
            }

            View.GetCompleteSignal().RemoveListener(HandleViewComplete);
            // Destroys the instantiated prefab, which holds the view.
            ObjectLifecycleManager.Destroy(AnimInstance);
        }

        private void HandleEarlyYield()
        {
            SendYieldAudioEvent();
            // From here CanYield returns true, while IsCompleted stays false until the view
            // finishes.
            Yielding = true;
        }
        
        private void SendYieldAudioEvent()
        {
            SoundManager.GenericSoundEvent(VIEW_YIELD_AUDIO_EVENT, null);
        }
    }
}
