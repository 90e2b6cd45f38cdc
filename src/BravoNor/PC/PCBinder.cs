/*
 * Binds the PC-only signals as singletons shared across contexts and maps three views to their
 * mediators. The shared instances let dispatchers and listeners in different contexts meet, for
 * example the upsell mediator and the command waiting on EaUpsellClosedSignal.
 */
using BravoNor.Application;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using UnityEngine;

namespace BravoNor.PC
{
    public class PCBinder : MvcsContextBinder
    {
        public PCBinder() { }

        public static PCBinder GetInstance()
        {
            return new PCBinder();
        }

        public override void BindInjections( IInjectionBinder injectionBinder )
        {
            injectionBinder.Bind< ResolutionChangedSignal >().ToSingleton().CrossContext();
            injectionBinder.Bind< CursorHoverInputfieldSignal >().ToSingleton().CrossContext();
            injectionBinder.Bind< CurrentlyDraggingSignal >().ToSingleton().CrossContext();
            // ShowDrateDorUpsellCommand's AddOnce and the mediator's Dispatch reach each other
            // only through this single instance.
            injectionBinder.Bind< EaUpsellClosedSignal >().ToSingleton().CrossContext();
            injectionBinder.Bind< DropStickiedCardSignal>().ToSingleton().CrossContext();
        }

        public override void BindMediators(IMediationBinder mediationBinder)
        {
            mediationBinder.Bind< PCVignetteView >().To< PCVignetteMediator >();
            mediationBinder.Bind< CursorChangerView >().To< CursorChangerViewMediator >();
            // Each view instance that registers gets its own mediator of the mapped type.
            mediationBinder.Bind< EaLinkUpsellScreenView >().To< EaLinkUpsellScreenMediator >();
        }
    }
}
