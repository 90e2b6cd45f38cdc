/*
 * Runs the login flow through SocialService and keeps the command retained until one of its
 * outcomes arrives. Three kinds of callback are registered before the flow starts: login success
 * and failure, identity conflict, and the reconciliation data lookup. Each handler removes the
 * listeners it is done with and calls Release. An identity conflict instead enables the
 * reconciliation screen and leaves the command waiting for the lookup signal.
 */
using BravoNor.Application;
using BravoNor.Identity;
using BravoNor.Social;

namespace BravoNor.GameCenter
{
	public class StartGameCenterAuthenticationCommand : TimedCommand
	{
		public StartGameCenterAuthenticationCommand()
		{
		}

		[Inject]
		public SocialService HeroesSocialService { private get; set; }

		[Inject]
		public OnLookUpDataForIdentityReconciliationCompletedSignal OnLookUpDataForIdentityReconciliationSignal { private get; set; }

		protected override void OnExecute()
		{
			// Retain keeps the command from completing when OnExecute returns; a later Release in
			// one of the handlers ends it.
			Retain();

			HeroesSocialService.AddGameCenterLoginListeners(LoginToGameCenterSucceeded, LoginToGameCenterFailed);
			HeroesSocialService.AddIdentityConflictListener(OnIdentityConflict);
			OnLookUpDataForIdentityReconciliationSignal.AddListener(OnLookUpDataForIdentityReconciliationFetched);

			// The flow is started last so that callbacks fired while it starts still find their
			// listeners.
			HeroesSocialService.StartGameCenterLoginFlow();
		}

		private void LoginToGameCenterSucceeded()
		{
			// If success arrives while the service is neither authenticated nor offline, no branch
			// runs: every listener stays registered and the command remains retained.
			if (HeroesSocialService.IsAuthenticatedByGameCenter())
			{
				HeroesSocialService.RemoveIdentityConflictListener(OnIdentityConflict);
				OnLookUpDataForIdentityReconciliationSignal.RemoveListener(OnLookUpDataForIdentityReconciliationFetched);
				HeroesSocialService.RemoveGameCenterLoginListeners(LoginToGameCenterSucceeded, LoginToGameCenterFailed);

				Release();
			}
			// Special case for offline mode
			else if (HeroesSocialService.IsOffline())
			{
				HeroesSocialService.RemoveGameCenterLoginListeners(LoginToGameCenterSucceeded, LoginToGameCenterFailed);
				ReleaseCommandAndCleanUpIfPlayerIsOffline();
			}
		}

		private void ReleaseCommandAndCleanUpIfPlayerIsOffline()
		{
			HeroesSocialService.RemoveIdentityConflictListener(OnIdentityConflict);
			OnLookUpDataForIdentityReconciliationSignal.RemoveListener(OnLookUpDataForIdentityReconciliationFetched);
			Release();
		}

		private void LoginToGameCenterFailed()
		{
			HeroesSocialService.RemoveGameCenterLoginListeners(LoginToGameCenterSucceeded, LoginToGameCenterFailed);
			HeroesSocialService.RemoveIdentityConflictListener(OnIdentityConflict);
			OnLookUpDataForIdentityReconciliationSignal.RemoveListener(OnLookUpDataForIdentityReconciliationFetched);
			Release();
		}

		private void OnIdentityConflict(bool identityConflicted)
		{
			HeroesSocialService.RemoveIdentityConflictListener(OnIdentityConflict);

			if (identityConflicted)
			{
				HeroesSocialService.SetAllowIdentityReconciliationScreen(true);
			}
			else
			{
				Release();
			}
		}

		private void OnLookUpDataForIdentityReconciliationFetched(BravoNor.Identity.IdentityDataSet identityDataSet)
		{
			OnLookUpDataForIdentityReconciliationSignal.RemoveListener(OnLookUpDataForIdentityReconciliationFetched);
			Release();
		}
	}
}
