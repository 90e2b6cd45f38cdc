/*
 * Plays a lane rollout intro from the prefab at AssetId, instantiated under the root view, and
 * finishes when the view's complete signal fires. If no view comes back, it logs an error and
 * marks itself complete without playing anything. Yielding is allowed only after completion.
 */
namespace BravoNor.Game
{
    using Engine;
    using UnityEngine;

    public class CreateLaneAnimation : EffectAnimation
    {
        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }

        [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]
        public GameObject RootView { private get; set; }

        public int LaneId;
        public string AssetId;

        LaneRolloutView View;
        bool IsComplete;

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return IsComplete;
        }

        protected override void OnStarted()
        {
            View = ResourceInstantiator.InstantiatePrefab<LaneRolloutView>(AssetId, RootView);

            if (null == View)
            {
                Logger.LogError("GAME", "No lane rollout view found at: " + AssetId);
                IsComplete = true;
                return;
            }

            // The listener is attached before PlayIntro, so a complete signal fired during the
            // call is still caught.
            View.CompleteSignal.AddListener(HandleAnimationComplete);
            View.PlayIntro();
        }

        void HandleAnimationComplete()
        {
            // The listener is removed so that a later complete signal from the same view does not
            // run this handler again.
            View.CompleteSignal.RemoveListener(HandleAnimationComplete);
            IsComplete = true;
        }
    }
}
