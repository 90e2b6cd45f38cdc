/*
 * Builds the identity settings screen and forwards sign-in and sign-out requests for linked
 * accounts. Showing the screen loads the menu view, then creates one row per secondary
 * authenticator in a fixed order: Facebook, DrateDor, then Google Play. Refreshing destroys the
 * current rows and builds them again, so it does nothing until the screen has been shown. The
 * login and logout methods only call the wrapper or dispatch signals, and they leave the rows
 * untouched.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

namespace IxlaRia
{
	public class IdentitySettingsController
	{
		IdentitySettingsMenuView View;
		IdentitySettingsEntryView[] Entries;

		/// <summary>
		/// Sets both the size of Entries and the loop count. The loop only sets up indexes 0 to 2,
		/// so a larger value would load rows that never get set up.
		/// </summary>
		private int NUMBER_OF_SECONDARY_AUTHENTICATORS = 3;

		#region Inject Properties

		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper {get; set;}

		[Inject]
		public IScreenLoader ScreenLoader {get; set;}

		[Inject]
		public IxlaRiaUser IxlaRiaUser {get; set;}

		[Inject]
		public IxlaRiaTelemetryModel IxlaRiaTelemetryModel{ get; set; }

		[Inject]
		public GoogleSignInSignal GoogleSignInSignal{ get; set; }

		[Inject]
		public GoogleSignOutSignal GoogleSignOutSignal{ get; set; }

		[Inject]
		public InitiateDrateDorLoginFlowSignal InitiateDrateDorLoginFlowSignal { get; set; }

		[Inject]
		public LogoutOfDrateDorSignal LogoutOfDrateDorSignal { get;  set; }
		#endregion

		#region Interface Methods

		public void ShowIdentitySettingsScreen() 
		{
			View = ScreenLoader.LoadScreenView<IdentitySettingsMenuView>(PrefabPathConfigKey.IdentitySettingsMenu);
			AddEntriesForSecondaryAuthenticators();
		}

		public void RefreshIdentitySettingsScreen() 
		{
			// Returns early when the screen was never shown or has no rows, so refreshing never
			// opens the screen by itself.
			if (View == null || Entries == null || Entries.Length == 0)
			{
				return;
			}

			foreach (IdentitySettingsEntryView entry in Entries)
			{
				// Unity defers Destroy to the end of the frame, so the old rows may still exist
				// while the new ones are added.
				UnityEngine.Object.Destroy(entry.gameObject);
			}
			Entries = null;

			// Reload
			AddEntriesForSecondaryAuthenticators();
		}

		#endregion

		#region Utility Methods

		void AddEntriesForSecondaryAuthenticators() 
		{
			// No rows can be built before the view is loaded.
			if (View == null)
			{
				return;
			}

			Entries = new IdentitySettingsEntryView[NUMBER_OF_SECONDARY_AUTHENTICATORS];

			//populate the images for logged in state
			for( int i = 0; i < NUMBER_OF_SECONDARY_AUTHENTICATORS; i++)
			{
				// Each row is placed under the view's list parent. A row that fails to load stays
				// null in Entries and is skipped.
				Entries [i] = ScreenLoader.LoadView<IdentitySettingsEntryView> (PrefabPathConfigKey.IdentitySettingsListItem, View.GetIdentitySettingsListParent ());
                if (Entries[i] != null)
                {
                    if (i == 0)
                    {
                        // The Facebook row takes the current login state, and its name and picture
                        // are filled in only while logged in.
                        Entries [i].Setup (IdentitySettingsEntryView.SECONDARY_AUTHENTICATOR_TYPE.FACEBOOK, NimbleFacebookWrapper.isLoggedIn);

                        if (NimbleFacebookWrapper.isLoggedIn)
                        {
                            Entries[i].PopulatePlayerNameAndImage(
                                IdentitySettingsEntryView.SECONDARY_AUTHENTICATOR_TYPE.FACEBOOK,
                                IxlaRiaUser.PlayerFBName,
                                IxlaRiaUser.PlayerFBPicUrl);
                        }
                    }
                    else if (i == 1)
                    {
                        // The DrateDor row shows the player's email id instead of a name, and no
                        // image.
                        Entries[i].Setup (IdentitySettingsEntryView.SECONDARY_AUTHENTICATOR_TYPE.DRATEDOR, IxlaRiaWrapper.IsDrateDorLoggedIn());

                        if (IxlaRiaWrapper.IsDrateDorLoggedIn())
                        {
                            Entries[i].PopulatePlayerNameAndImage(
                                IdentitySettingsEntryView.SECONDARY_AUTHENTICATOR_TYPE.DRATEDOR,
                                IxlaRiaUser.PlayerEAEmailId,
                                string.Empty);
                        }
                    }
                    else if (i == 2)
                    {
                        // The Google Play row is filled with the local user name and avatar
                        // whatever the authentication state. The avatar comes from casting the
                        // active local user to PlayGamesLocalUser.
                        Entries[i].Setup(IdentitySettingsEntryView.SECONDARY_AUTHENTICATOR_TYPE.GOOGLE_PLAY, Social.localUser.authenticated);

                        var photoUrl = string.Empty;
                        photoUrl = (Social.Active.localUser as PlayGamesLocalUser).AvatarURL;

                        Entries[i].PopulatePlayerNameAndImage(
                            IdentitySettingsEntryView.SECONDARY_AUTHENTICATOR_TYPE.GOOGLE_PLAY,
                            Social.localUser.userName,
                            photoUrl);
                    }
                }
			}	
		}

		/// <summary>
		/// Only starts the flow; call RefreshIdentitySettingsScreen afterwards to redraw the rows.
		/// </summary>
		public void LoginFacebook()
		{
			IxlaRiaWrapper.LoginToFacebook();
		}

        public void LogoutFacebook()
		{
			IxlaRiaWrapper.LogoutOfFacebook();
		}

        public void LoginGooglePlay()
        {
            GoogleSignInSignal.Dispatch();
        }

        public void LogoutGooglePlay()
        {
            GoogleSignOutSignal.Dispatch();
        }

        public void LoginToDrateDor()
        {
            InitiateDrateDorLoginFlowSignal.Dispatch();
        }

        public void LogoutOfDrateDor()
        {
            LogoutOfDrateDorSignal.Dispatch();
        }

		#endregion
	}
}
