/*
 * Adds a step to Nimble identity initialization that gets an auth code from the Origin client
 * before the base callback finishes. When a code arrives, the command logs in with it and then
 * passes the stored status to the base callback. When an error arrives, it shows a message box
 * whose retry button requests a new code and whose close button quits the application.
 */
using NimbleCommands;
using strange.extensions.command.impl;
using BravoNor.Origin;
using BravoNor.Common;
using UnityEngine;

namespace IxlaRia
{
	public class InitializeNimbleEaPcIdentityCommand : InitializeNimbleIdentityCommand
	{

		[Inject]
		public IOriginClient OriginClient { get; set; }

		[Inject]
		public OriginErrorSignal OriginErrorSignal { get; set; }

		[Inject]
		public ShowGenericYesNoMessageBoxSignal ShowGenericYesNoMessageBoxSignal { get; set; }

		private NimbleCommands.NimbleCommandStatus CommandStatus;

		public override void InitializedNimbleIdentityCallback(NimbleCommands.NimbleCommandStatus commandStatus)
		{
			// The status is stored because the base callback runs later, inside the auth code
			// callback, and not here.
			CommandStatus = commandStatus;
			GetAuthCode();
		}

		void GetAuthCode()
		{
			OriginClient.GetAuthCode((string authCode, string error) =>
			{
				if (!string.IsNullOrEmpty(authCode))
				{
					NimbleBridge_NexusDrateDorServicePC.GetComponent().LoginWithAuthCode(authCode);
					base.InitializedNimbleIdentityCallback(CommandStatus);
				}

				// This check is separate from the one above, so a reply that carries both a code
				// and an error completes initialization and also shows the box.
				if (!string.IsNullOrEmpty(error))
				{
					GenericYesNoMessageBoxParameters messageParameters = new GenericYesNoMessageBoxParameters()
					{
						MessageText = error,
						YesButtonText = "RETRY",
						NoButtonText = "CLOSE",
						OnYesButtonTapped = GetAuthCode,
						OnNoButtonTapped = OnQuit,
					};
					ShowGenericYesNoMessageBoxSignal.Dispatch(messageParameters);
				}

			});
		}

		protected void OnQuit()
		{
			Application.Quit();
		}
	}

}
