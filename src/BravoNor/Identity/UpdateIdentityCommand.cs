using BravoNor.Application;

namespace BravoNor.Identity
{
	/// <summary>
	/// Finds the player's identity and sets it, with its token, for everything after it in the boot
	/// chain. Without one it asks for the online-required screen and waits; that screen's retry
	/// (TryFindIdentitySignal) searches again.
	/// </summary>
	public class UpdateIdentityCommand : TimedCommand
	{
		[Inject]
		public IdentityFinderService IdentityFinderService { private get; set; }

		[Inject]
		public IdentityProvider IdentityProvider { private get; set; }

		[Inject]
		public OnlineRequiredForIdentitySignal OnlineRequiredForIdentitySignal { private get; set; }

		protected override void OnExecute()
		{
			Retain();
			IdentityFinderService.SuccessSignal.AddListener(HandleIdentityFound);
			IdentityFinderService.FailureSignal.AddListener(HandleIdentityNotFound);
			IdentityFinderService.FindIdentity();
		}

		private void HandleIdentityFound(IdentityAndToken identityAndToken)
		{
			IdentityFinderService.SuccessSignal.RemoveListener(HandleIdentityFound);
			IdentityFinderService.FailureSignal.RemoveListener(HandleIdentityNotFound);
			IdentityProvider.SetIdentity(identityAndToken.Id, identityAndToken.Token);
			Release();
		}

		private void HandleIdentityNotFound()
		{
			OnlineRequiredForIdentitySignal.Dispatch();
		}
	}
}
