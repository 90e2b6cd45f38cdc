/*
 * Routes fatal error messages to ApplicationErrorView. The listener is added on registration and
 * removed on removal, so a removed mediator no longer reacts to later dispatches.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Application
{
	public class ApplicationErrorViewMediator : Mediator
	{
		public ApplicationErrorViewMediator() {}

		[Inject]
		public ApplicationErrorView View { private get; set; }

		[Inject]
		public FatalErrorSignal ErrorSignal { private get; set; }

		public override void OnRegister()
		{
			ErrorSignal.AddListener(HandleFatalError);
		}

		public override void OnRemove()
		{
			ErrorSignal.RemoveListener(HandleFatalError);
		}

		private void HandleFatalError(string message)
		{
			View.ShowFatalError(message);
		}
	}
}
