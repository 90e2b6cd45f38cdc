/*
 * Connects one reconciliation list entry to the controller: pressing the entry's accept button
 * makes that entry's identity the selection. The listener added in OnRegister is removed in
 * OnRemove, and the generic base allows a derived view type.
 */
using strange.extensions.mediation.impl;

namespace IxlaRia
{
	public  class IdentityReconciliationEntryMediator : BaseIdentityReconciliationEntryMediator<IdentityReconciliationEntryView>
	{
	}

	
	public  class BaseIdentityReconciliationEntryMediator<TView> : Mediator where TView : IdentityReconciliationEntryView
	{
		[Inject] public TView View { get; set; }
		[Inject] public IdentityReconciliationController Controller { get; set;}
		
		public override void OnRegister()
		{
			base.OnRegister();
			View.OnAcceptIdentityButtonPressedSignal.AddListener(OnAcceptIdentityButtonClicked);
		}

		private void OnAcceptIdentityButtonClicked()
		{
			// Passes the entry's own clone, which SetSelectedIdentity clones again.
			Controller.SetSelectedIdentity(View.IdentityData);
		}

		public override void OnRemove()
		{
			View.OnAcceptIdentityButtonPressedSignal.RemoveListener(OnAcceptIdentityButtonClicked);
			base.OnRemove ();
		}
	}
}
