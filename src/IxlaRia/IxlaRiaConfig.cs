/*
 * Holds the social system's settings as string-keyed entries in the base store, grouped into three
 * typed key families, plus two flags persisted to player prefs. The single shared instance is
 * created on first access. Initialize clears the store, writes the defaults and reloads the
 * persisted flags, so it must run before values are read and any overrides must be applied after
 * it. Every typed Set and Get turns its enum key into a prefixed string and forwards it to the
 * base class's string-keyed members.
 */
namespace IxlaRia
{
	using Carrot;
	using System.Collections.Generic;
	using Version = System.Version;

	public class IxlaRiaConfig : CarrotConfig, IIxlaRiaConfig
	{
		/// <summary>
		/// Channel support starts at the current version 1.0.1, while UnknownVersion 1.0.0 compares
		/// lower than both under System.Version ordering.
		/// </summary>
		public static readonly Version CurrentVersion = new Version(1, 0, 1);
		public static readonly Version UnknownVersion = new Version(1, 0, 0);
		public static readonly Version ChannelSupportMinimumVersion = new Version(1, 0, 1);

		/// <summary>
		/// Player-prefs keys under which the soft-restart and migration flags are kept between
		/// sessions.
		/// </summary>
		private readonly string IS_APP_SOFT_RESTARTING = "IxlaRiaIsAppSoftRestarting";
		private readonly string HAS_APP_MIGRATED = "IxlaRiaHasAppMigrated";

		private IxlaRiaConfig() {}

		/// <summary>
		/// Created on the first read of Instance and reused after that; the private constructor
		/// makes Instance the only way to obtain an IxlaRiaConfig.
		/// </summary>
		private static IIxlaRiaConfig instance = null;
		public static IIxlaRiaConfig Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new IxlaRiaConfig();
				}
				return instance;
			}
		}

		/// <summary>
		/// Clear runs first so the defaults land in an empty store; SetDefaultValues passes
		/// overwriteExisting false, so without the Clear, values left from an earlier run would be
		/// kept.
		/// </summary>
		public void Initialize()
		{
			Clear();
			SetDefaultValues();
			// Loads the persisted flags straight into the backing fields, bypassing the setters so
			// nothing is written back to prefs.
			appSoftRestarting = AntPlayerPrefsHelper.GetBool(IS_APP_SOFT_RESTARTING, false);
			appMigrated = AntPlayerPrefsHelper.GetBool(HAS_APP_MIGRATED, false);
		}

		/// <summary>
		/// Forwards every pair through the typed Set with the same overwriteExisting flag; an empty
		/// dictionary changes nothing.
		/// </summary>
		public void SetLocalizationStringIds(IDictionary<LocalizationConfigKey, string> locStrings, bool overwriteExisting = true)
		{
			foreach (KeyValuePair<LocalizationConfigKey, string> pair in locStrings)
			{
				Set(pair.Key, pair.Value, overwriteExisting);
			}
		}

		public void SetPrefabPathStrings(IDictionary<PrefabPathConfigKey, string> prefabPathStrings, bool overwriteExisting = true)
		{
			foreach (KeyValuePair<PrefabPathConfigKey, string> pair in prefabPathStrings)
			{
				Set(pair.Key, pair.Value, overwriteExisting);
			}
		}

		/// <summary>
		/// Values are typed object so one map can mix strings, ints, floats and bools, as the
		/// general defaults do.
		/// </summary>
		public void SetGeneralConfig(IDictionary<GeneralConfigKey, object> configMap, bool overwriteExisting = true)
		{
			foreach (KeyValuePair<GeneralConfigKey, object> pair in configMap)
			{
				Set(pair.Key, pair.Value, overwriteExisting);
			}
		}

		/// <summary>
		/// The prefix keeps the key families apart in the shared store: a member named X becomes
		/// Localization.X here, but PrefabPath.X or General.X in the other overloads.
		/// </summary>
		public void Set(LocalizationConfigKey key, object value, bool overwriteExisting = true)
		{
			Set(key.ToConfigKey(), value, overwriteExisting);
		}

		public void Set(PrefabPathConfigKey key, object value, bool overwriteExisting = true)
		{
			Set(key.ToConfigKey(), value, overwriteExisting);
		}

		public void Set(GeneralConfigKey key, object value, bool overwriteExisting = true)
		{
			Set(key.ToConfigKey(), value, overwriteExisting);
		}

		/// <summary>
		/// Returns the string id stored for the key, for example FRIEND_CHALLENGE_IN_TOAST for
		/// ChallengeIncomingToast by default.
		/// </summary>
		public string GetLocalizationStringId(LocalizationConfigKey key)
		{
			return Get(key.ToConfigKey());
		}

		public string GetPrefabPath(PrefabPathConfigKey key)
		{
			return Get(key.ToConfigKey());
		}

		public string Get(GeneralConfigKey key)
		{
			return Get(key.ToConfigKey());
		}

		public bool GetBool(GeneralConfigKey key)
		{
			return GetBool(key.ToConfigKey());
		}

		/// <summary>
		/// Reads the value under its General. key; ChatSendMessageRetryLimit, which the send
		/// command reads, defaults to 5.
		/// </summary>
		public int GetInt(GeneralConfigKey key)
		{
			return GetInt(key.ToConfigKey());
		}

		public long GetLong(GeneralConfigKey key)
		{
			return GetLong(key.ToConfigKey());
		}

		public float GetFloat(GeneralConfigKey key)
		{
			return GetFloat(key.ToConfigKey());
		}

		/// <summary>
		/// Builds the three default maps and writes each one with overwriteExisting false, so any
		/// value already present for a key is not replaced.
		/// </summary>
		private void SetDefaultValues()
		{
			Dictionary<LocalizationConfigKey, string> locStrings = new Dictionary<LocalizationConfigKey, string>()
			{
				{ LocalizationConfigKey.ChallengeIncomingToast, "FRIEND_CHALLENGE_IN_TOAST" },
				{ LocalizationConfigKey.ChallengeAutoDeclineToast, "FRIEND_CHALLENGE_AUTO_DECLINE" },
				{ LocalizationConfigKey.ChallengeLocalPlayerReadyBubble, "FRIEND_CHALLENGE_SPEECHBUBBLE_REQUEST" },
				{ LocalizationConfigKey.ChallengeLocalOpponentReadyBubble, "FRIEND_CHALLENGE_SPEECHBUBBLE_ACCEPT" },
				{ LocalizationConfigKey.ChallengeInvitePlayerReadyBubble, "FRIEND_CHALLENGE_SPEECHBUBBLE_ACCEPT" },
				{ LocalizationConfigKey.ChallengeInviteOpponentReadyBubble, "FRIEND_CHALLENGE_SPEECHBUBBLE_REQUEST" },
				{ LocalizationConfigKey.ChallengeInviteOpponentDeclined, "FRIEND_CHALLENGE_SPEECHBUBBLE_DECLINE" },
				{ LocalizationConfigKey.ChallengeLocalTitle, "FRIEND_CHALLENGE_OUT_HEADER" },
				{ LocalizationConfigKey.ChallengeInviteTitle, "FRIEND_CHALLENGE_IN_HEADER" },
				{ LocalizationConfigKey.DrateDorErrorUnknown, "ACCOUNT_EMAILREG_REGISTER_ERROR_GENERIC_NIMBLE" },
				{ LocalizationConfigKey.DrateDorErrorEmailAlreadySent, "ACCOUNT_EMAILREG_REGISTER_ERROR_ALREADYSENT" },
				{ LocalizationConfigKey.DrateDorErrorEmailAlreadyRegistered, "ACCOUNT_EMAILREG_REGISTER_ERROR_ALREADYREGISTERED" },
				{ LocalizationConfigKey.DrateDorErrorEmailNotRegistered, "ACCOUNT_EMAILREG_REGISTER_ERROR_GENERIC_NIMBLE" },
				{ LocalizationConfigKey.DrateDorErrorTooManyAttempts, "ACCOUNT_EMAILREG_REGISTER_ERROR_MAXATTEMPTS" },
				{ LocalizationConfigKey.DrateDorErrorEmailInvalid, "ACCOUNT_EMAILREG_REGISTER_ERROR_INVALID_FORMAT" },
				{ LocalizationConfigKey.DrateDorErrorUserUnderage, "ACCOUNT_EMAILREG_REGISTER_ERROR_UNDERAGE" },
				{ LocalizationConfigKey.DrateDorErrorInvalidCode, "ACCOUNT_EMAILREG_VERIFY_ERROR_INVALID" },
				{ LocalizationConfigKey.DrateDorErrorInvalidUserStatus, "ACCOUNT_EMAILREG_REGISTER_ERROR_GENERIC_NIMBLE" },
				{ LocalizationConfigKey.DrateDorErrorInvalidSignature, "ACCOUNT_EMAILREG_REGISTER_ERROR_GENERIC_NIMBLE" },
				{ LocalizationConfigKey.DrateDorErrorInvalidDate, "ACCOUNT_EMAILREG_REGISTER_ERROR_GENERIC_NIMBLE" },
				{ LocalizationConfigKey.DrateDorErrorInvalidCountry, "ACCOUNT_EMAILREG_REGISTER_ERROR_INVALIDCOUNTRY" },
				{ LocalizationConfigKey.DrateDorErrorNimble, "ACCOUNT_EMAILREG_REGISTER_ERROR_GENERIC_NIMBLE" },
				{ LocalizationConfigKey.DrateDorErrorNetwork, "ACCOUNT_EMAILREG_REGISTER_ERROR_NETWORK" },
				{ LocalizationConfigKey.DrateDorErrorUnknownLanguageCode, "ACCOUNT_EMAILREG_REGISTER_ERROR_GENERIC_NIMBLE" },
				{ LocalizationConfigKey.VerifyingDrateDorAndAuthCode, "ACCOUNT_EMAILREG_REGISTER_PROCESSING" },
				{ LocalizationConfigKey.IdentityReconcilliationProfile, "PROFILE" }
			};
			SetLocalizationStringIds(locStrings, false);

			Dictionary<PrefabPathConfigKey, string> prefabPathsString = new Dictionary<PrefabPathConfigKey, string>()
			{
				{ PrefabPathConfigKey.ChallengeMenu, "Social/Prefabs/MenuChallenge" },
				{ PrefabPathConfigKey.InboxList, "Social/Prefabs/InboxListPrefab" },
				{ PrefabPathConfigKey.InboxMessageText, "Social/Prefabs/InboxMessagePlaintext" },
				{ PrefabPathConfigKey.InboxMessageAction, "Social/Prefabs/InboxMessagePlainAction" },
				{ PrefabPathConfigKey.InboxMessageClaim, "Social/Prefabs/InboxMessageClaimReward" },
				{ PrefabPathConfigKey.PlayerChat, "Social/Prefabs/PlayerChatPrefab" },
				{ PrefabPathConfigKey.PlayerProfile, "Social/Prefabs/PlayerProfilePrefab" },
				{ PrefabPathConfigKey.ChatMessagePlayer, "Social/Prefabs/ChatMessagePlayer" },
				{ PrefabPathConfigKey.ChatMessageFriend, "Social/Prefabs/ChatMessageFriend" },
				{ PrefabPathConfigKey.ChatMessageSystem, "Social/Prefabs/ChatMessageSystem" },
				{ PrefabPathConfigKey.AddFriend, "Social/Prefabs/MenuAddFriend" },
				{ PrefabPathConfigKey.DeleteFriend, "Social/Prefabs/MenuRemoveFriend" },
				{ PrefabPathConfigKey.FriendsMenu, "Social/Prefabs/MenuFriends" },
				{ PrefabPathConfigKey.FriendPendingListItem, "Social/Prefabs/MenuInboundInvite" },
				{ PrefabPathConfigKey.FriendListItem, "Social/Prefabs/FriendListItem" },
				{ PrefabPathConfigKey.IdentityReconciliationMenu, "Social/Prefabs/MenuIdentityReconciliation" },
				{ PrefabPathConfigKey.IdentityReconciliationConfirmationMenu, "Social/Prefabs/MenuIdentityReconciliationConfirmation" },
				{ PrefabPathConfigKey.IdentityReconciliationListItem, "Social/Prefabs/IdentityReconciliationListItem" },
				{ PrefabPathConfigKey.IdentitySettingsMenu, "Social/Prefabs/MenuIdentitySettings" },
				{ PrefabPathConfigKey.IdentitySettingsListItem, "Social/Prefabs/IdentitySettingsListItem" },
				{ PrefabPathConfigKey.SocialDataNotLoaded, "Social/Prefabs/MenuSocialDataNotLoaded" },
				{ PrefabPathConfigKey.NameEntry, "Social/Prefabs/NameEntryPrefab" },
				{ PrefabPathConfigKey.NotConnected, "Social/Prefabs/MenuNotConnected" },
				{ PrefabPathConfigKey.NetworkUnavailable, "Social/Prefabs/MenuNotConnected" },
				{ PrefabPathConfigKey.SocialButton, "Social/Prefabs/SocialButton" },
				{ PrefabPathConfigKey.Toaster, "Social/Prefabs/ToasterPrefab" },
				{ PrefabPathConfigKey.DrateDorLogin, "Social/Prefabs/DrateDorLoginPrefab" },
				{ PrefabPathConfigKey.DrateDorCreatedMenu, "Social/Prefabs/DrateDorSuccessfullyCreatedPrefab" },
				{ PrefabPathConfigKey.SecondaryAuthenticatorDataNotFetched, "Social/Prefabs/MenuSecondaryAuthenticatorDataNotFetched" }
			};
			SetPrefabPathStrings(prefabPathsString, false);

			// Every service switch defaults to false, so MessagingServiceBinder reads
			// EnableMessagingService as false unless it is set true before the commands are bound.
			// ChatToasterMaxAgeSeconds works out to 180.
			Dictionary<GeneralConfigKey, object> generalConfig = new Dictionary<GeneralConfigKey, object>()
			{
				{  GeneralConfigKey.NimbleAuthenticatorGameCenter, "AUTHENTICATOR_IOS_GAME_CENTER" },
				{  GeneralConfigKey.NimbleAuthenticatorGooglePlayGames, "AUTHENTICATOR_GOOGLE" },
				{  GeneralConfigKey.NimbleAuthenticatorFacebook, "AUTHENTICATOR_FACEBOOK" },
				{  GeneralConfigKey.NimbleDisplayNameDefaultLength, 16 },
				{  GeneralConfigKey.NimbleErrorReasonInviteeAlreadyFriend, "INVITEE_ALREADY_FRIEND" },
				{  GeneralConfigKey.NimbleErrorReasonInviteeIsSelf, "INVITEE_IS_INVITER" },
				{  GeneralConfigKey.EnableFriendsService, false},
				{  GeneralConfigKey.EnableMessagingService, false},
				{  GeneralConfigKey.EnablePresenceService, false},
				{  GeneralConfigKey.EnableInboxService, false},
				{  GeneralConfigKey.EnableDrateDorService, false},
				{  GeneralConfigKey.NimbleAnonymousSecretKey, string.Empty},
				{  GeneralConfigKey.IdentityInitializeNetworkTimeoutSeconds, 30.0f},
				{  GeneralConfigKey.FakeFriendNamePrefix, "FakeFriend_"},
				{  GeneralConfigKey.MaxFriendsAllowed, 50},
				{  GeneralConfigKey.ChatSendMessageRetryLimit, 5},
				{  GeneralConfigKey.ChatToasterMaxAgeSeconds, 3.0f * 60.0f},
				{  GeneralConfigKey.ChatMaxMessagesDisplayed, 50},
				{  GeneralConfigKey.InboxFetchMessageCount, 30},
				{  GeneralConfigKey.InitiateSocialComponentsAutomaticallyEnabled, true},
				{  GeneralConfigKey.SetUserCoppaCompliantAutomaticallyEnabled, false},
				{  GeneralConfigKey.PreventIdentityReconciliationScreenFromShowing, false},
			};
			SetGeneralConfig(generalConfig, false);
		}

		/// <summary>
		/// Plain auto-property: it is not persisted and Initialize does not reset it.
		/// </summary>
		public bool SocialSystemEnabled { get; set; }
		
		/// <summary>
		/// The setter writes to player prefs before updating the field, so the value survives a
		/// restart and Initialize reads it back.
		/// </summary>
		public bool IsAppSoftRestarting
		{
			get
			{
				return appSoftRestarting;
			}
			set
			{
				AntPlayerPrefsHelper.SetBool(IS_APP_SOFT_RESTARTING, value);
				appSoftRestarting = value;
			}
		}

		private bool appSoftRestarting = false;
		private bool appMigrated = false;

		/// <summary>
		/// Once true, the flag cannot change: while it is false any value is stored, but after true
		/// is set every later assignment is ignored. For example, setting true and then false
		/// leaves true both in memory and in prefs.
		/// </summary>
		public bool HasAppMigrated
		{
			get
			{
				return appMigrated;
			}
			set
			{
				if (appMigrated == false)
				{
					AntPlayerPrefsHelper.SetBool(HAS_APP_MIGRATED, value);
					appMigrated = value;
				}
			}
		}
		
		/// <summary>
		/// Not persisted and not touched by Initialize, so it keeps its enum default until it is
		/// set.
		/// </summary>
		public FetchSocialDataType TypeOfSocialDataToFetch
		{
			get;
			set;
		}
	}
}
