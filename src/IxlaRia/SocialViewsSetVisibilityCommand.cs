/*
 * Defines the payloads for social view events and routes visibility requests to per-layer signals.
 * SocialViewsSetVisibilityCommand receives a SocialViewLayer and a SocialViewVisibilityParams, and
 * its switch forwards the params, unchanged, on the one signal for that layer. Layers outside the
 * five cases are dropped silently.
 */
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    /// <summary>
    /// Carries which layer did what, plus the GameObject involved, as the payload of
    /// SocialViewStatusEventSignal.
    /// </summary>
    public class SocialViewStatusParams
    {
        public SocialViewLayer View;
        public SocialViewAction Action;
        public UnityEngine.GameObject ViewObject;

        public SocialViewStatusParams(UnityEngine.GameObject viewObject, SocialViewLayer view, SocialViewAction action)
        {
            this.ViewObject = viewObject;
            this.View = view;
            this.Action = action;
        }
    }

    public class SocialViewStatusEventSignal : Signal<SocialViewStatusParams> { }

    public class SocialViewVisibilityParams
    {
        public SocialViewLayerAction Action;
        /// <summary>
        /// Left at its type's default when the one-argument constructor is used.
        /// </summary>
        public TelemetrySocialFeature TelemetryOverride;

        public SocialViewVisibilityParams(SocialViewLayerAction action)
        {
            this.Action = action;
        }
        public SocialViewVisibilityParams(SocialViewLayerAction action, TelemetrySocialFeature telemetryOverride)
        {
            this.Action = action;
            this.TelemetryOverride = telemetryOverride;
        }
    }

    /// <summary>
    /// The signal's two values are what the command receives as Layer and Params.
    /// </summary>
    public class SocialViewsSetVisibilitySignal : Signal<SocialViewLayer, SocialViewVisibilityParams> { }

    public class SocialViewsSetVisibilityCommand : Command
    {
        [Inject]
        public SocialViewLayer Layer { private get; set; }
        [Inject]
        public SocialViewVisibilityParams Params { private get; set; }
        /// <summary>
        /// Each layer signal is injected whether or not this run uses it; only one is dispatched.
        /// </summary>
        [Inject]
        public FriendScreenSetVisibilitySignal FriendScreenSetVisibilitySignal { get; set; }
        [Inject]
        public SocialButtonSetVisibilitySignal SocialButtonSetVisibilitySignal { get; set; }
        [Inject]
        public IdentityPersonaConflictResolverSetVisibilitySignal IdentityPersonaConflictResolverSetVisibilitySignal { get; set; }
        [Inject]
        public IdentitySettingsSetVisibilitySignal IdentitySettingsSetVisibilitySignal { get; set; }
        [Inject]
        public NameEntrySetVisibilitySignal NameEntrySetVisibilitySignal { get; set; }

        public override void Execute()
        {
            // Example: Layer FriendScreen sends Params on FriendScreenSetVisibilitySignal, and
            // IdentityConflictResolver uses the PersonaConflictResolver signal.
            switch (Layer)
            {
                case SocialViewLayer.FriendScreen:
                    FriendScreenSetVisibilitySignal.Dispatch(Params);
                    break;
                case SocialViewLayer.SocialButton:
                    SocialButtonSetVisibilitySignal.Dispatch(Params);
                    break;
                case SocialViewLayer.IdentityConflictResolver:
                    IdentityPersonaConflictResolverSetVisibilitySignal.Dispatch(Params);
                    break;
                case SocialViewLayer.IdentitySettings:
                    IdentitySettingsSetVisibilitySignal.Dispatch(Params);
                    break;
                case SocialViewLayer.NameEntry:
                    NameEntrySetVisibilitySignal.Dispatch(Params);
                    break;
            }
        }
    }
}
