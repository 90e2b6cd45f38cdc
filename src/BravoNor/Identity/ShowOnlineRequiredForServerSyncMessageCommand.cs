using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine.Utilities;

namespace BravoNor.Identity
{
	/// <summary>
	/// Tells the player that syncing needs a connection; the retry button closes the message and
	/// runs the requested syncs again.
	/// </summary>
	public class ShowOnlineRequiredForServerSyncMessageCommand : HeroesCommand
	{
		private const string MESSAGE_BOX_NAME = "GenericMessageBox";

		[Inject]
		public ShowGenericMessageBoxSignal ShowGenericMessageBoxSignal { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public ISyncCoordinator SyncCoordinator { private get; set; }

		public override void Execute()
		{
			ShowGenericMessageBoxSignal.Dispatch(new GenericMessageBoxParameters
			{
				ShowBackground = true,
				MessageText = "NETWORK_ERROR_NO_INTERNET",
				ButtonText = "RETRY",
				OnButtonTapped = HandleRetryTapped
			});
		}

		private void HandleRetryTapped()
		{
			ScreenLoader.PopScreenByName(MESSAGE_BOX_NAME);
			SyncCoordinator.SyncData();
		}
	}
}
