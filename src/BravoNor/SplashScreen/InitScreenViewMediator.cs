/*
 * Destroys the init screen's game object when HideInitScreenSignal fires. The listener is added on
 * register and removed on remove, so later dispatches don't reach a removed mediator.
 */
namespace BravoNor.SplashScreen
{
    using strange.extensions.mediation.impl;
    using BravoNor.Game;

    using UnityEngine;

    public class InitScreenViewMediator : Mediator
    {
        [Inject]
        public InitScreenView View { private get; set; }

        [Inject]
        public HideInitScreenSignal HideIntroScreenSignal { private get; set; }

        public override void OnRegister()
        {
            HideIntroScreenSignal.AddListener(this.HideScreen);
        }

        public override void OnRemove()
        {
            HideIntroScreenSignal.RemoveListener(this.HideScreen);
        }

        public void HideScreen()
        {
            Object.Destroy(this.View.gameObject);
        }
    }
}
