/*
 * Ties the toast's immediate removal to CancelLockedItemSignal while the view is registered.
 * Removing the listener in OnRemove stops the signal from calling into a view that is gone.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.DeckEditor
{
	public class InvalidDeckComponentMediator : Mediator
	{
		[Inject]
		public InvalidDeckComponent View { private get; set; }
		[Inject]
		public CancelLockedItemSignal CancelLockedItemSignal { private get; set; }
		
		public override void OnRegister()
		{
			base.OnRegister();
			CancelLockedItemSignal.AddListener(View.KillToastWithAToaster);
		}

		public override void OnRemove()
		{
			base.OnRemove();
			CancelLockedItemSignal.RemoveListener(View.KillToastWithAToaster);
		}
	}
}
