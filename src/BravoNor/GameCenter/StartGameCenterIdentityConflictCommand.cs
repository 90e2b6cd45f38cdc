/*
 * Decides after login whether the persona conflict screen must be shown, and then finishes, fails
 * or waits on it. An authenticated session, or no conflicted persona data, releases the command at
 * once. Otherwise the command is retained, listens for the screen's dismissal and for a logout
 * during resolution, and shows the screen. Choosing the conflicted profile or logging out makes
 * the command fail; declining releases it.
 */
using BravoNor.Application;
using BravoNor.Social;

namespace BravoNor.GameCenter
{
	public class StartGameCenterIdentityConflictCommand : TimedCommand
	{
		public StartGameCenterIdentityConflictCommand()
		{
		}

		[Inject]
		public SocialService HeroesSocialService { private get; set; }

		protected override void OnExecute()
		{
			if(HeroesSocialService.IsAuthenticatedByGameCenter())
			{
				Release();
			}
			else if (HeroesSocialService.HasConflictedPersonaUserDataFromGameServer && HeroesSocialService.GetConflictedPersonaIDs().Count > 0)
			{
				// This branch needs both the data flag and at least one conflicted persona ID; if
				// the flag is set but the ID list is empty, the else branch releases instead.
				Retain();
				HeroesSocialService.AddIdentityConflictScreenBlockingDialogDismissedListener(OnIdentityConflictScreenDismissed);
				HeroesSocialService.AddAuthenticatorLoggedOutWhileResolvingConflictListener(UnexpectedGameCenterLogOutWhileResolvingConflict);

				HeroesSocialService.ShowGameCenterPersonaConflictScreen();
			}
			else
			{
				Release();
			}
		}

		private void OnIdentityConflictScreenDismissed(bool hasSelectedConflictedProfile)
		{
			HeroesSocialService.RemoveIdentityConflictScreenBlockingDialogDismissedListener(OnIdentityConflictScreenDismissed);
			HeroesSocialService.RemoveAuthenticatorLoggedOutWhileResolvingConflictListener(UnexpectedGameCenterLogOutWhileResolvingConflict);

			if(hasSelectedConflictedProfile)
			{
				Fail();
			}
			else
			{
				Release();
			}
		}

		private void UnexpectedGameCenterLogOutWhileResolvingConflict()
		{
			Fail();
			HeroesSocialService.PrepareForGameRestart();
			HeroesSocialService.RemoveIdentityConflictScreenBlockingDialogDismissedListener(OnIdentityConflictScreenDismissed);
			HeroesSocialService.RemoveAuthenticatorLoggedOutWhileResolvingConflictListener(UnexpectedGameCenterLogOutWhileResolvingConflict);
		}
	}
}
