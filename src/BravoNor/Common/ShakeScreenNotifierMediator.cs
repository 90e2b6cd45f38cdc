/*
 * While registered, forwards every ShakeData dispatched by the view to the injected
 * ShakeScreenSignal. OnRemove removes the same Dispatch method, which detaches it.
 */
using BravoNor.Application;
using strange.extensions.mediation.impl;

namespace BravoNor.Common
{
	public class ShakeScreenNotifierMediator : Mediator
	{
		[Inject]
		public ShakeScreenNotifier View { private get; set; }

		[Inject]
		public ShakeScreenSignal ShakeScreenSignal { private get; set; }

		public override void OnRegister()
		{
			base.OnRegister();
			View.ShakeScreenSignal.AddListener(ShakeScreenSignal.Dispatch);
		}

		public override void OnRemove()
		{
			base.OnRemove();
			View.ShakeScreenSignal.RemoveListener(ShakeScreenSignal.Dispatch);
		}
	}
}
