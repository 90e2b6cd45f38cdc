/*
 * Publishes the local build and content versions as JSON presence metadata, and uses a friend's
 * published metadata to decide whether a challenge with that friend is denied and why. Init caches
 * the local versions and registers two signal listeners. CheckForVersionMismatch calls a deny
 * action when the friend's content version string differs or cannot be read.
 * GetDenyReasonForFriend reports one reason code, comparing client versions first and then content
 * versions. Parse reads the same JSON shape that UpdateCustomMetadata writes.
 */
using IxlaRia;
using System;

namespace BravoNor.Social
{
    public class HeroesCustomPresenceMetadataService
    {
        /// <summary>
        /// Reason codes handed to the denial-reason callback; each names what the local side holds
        /// relative to the friend.
        /// </summary>
        public const string CHALLENGE_DENY_REASON_LOCAL_CONTENT_IS_NEWER     = "FRIEND_CHALLENGE_INVALID_ASSETBUNDLE_IS_NEWER";
        public const string CHALLENGE_DENY_REASON_LOCAL_CONTENT_IS_OLDER     = "FRIEND_CHALLENGE_INVALID_ASSETBUNDLE_IS_OLDER";
        public const string CHALLENGE_DENY_REASON_LOCAL_VERSION_IS_NEWER     = "FRIEND_CHALLENGE_INVALID_BUILDVERSION_IS_NEWER";
        public const string CHALLENGE_DENY_REASON_LOCAL_VERSION_IS_OLDER     = "FRIEND_CHALLENGE_INVALID_BUILDVERSION_IS_OLDER";
        public const string CHALLENGE_DENY_REASON_INVALID_UNKNOWN_REASON     = "FRIEND_CHALLENGE_INVALID_UNKNOWN_REASON";

        /// <summary>
        /// Parsed forms of the local versions, set once in Init and compared with System.Version
        /// ordering, so 1.10.0 counts as newer than 1.9.0.
        /// </summary>
        private          Version LocalClientVersion;
        private          Version LocalContentVersion;
        /// <summary>
        /// The raw string is kept because the quick mismatch check and the published metadata use
        /// the text itself, not the parsed Version.
        /// </summary>
        private          string  LocalContentVersionString;

        [Inject] public  BravoNor.Engine.Data.JsonClassDeserializationWrapper     JsonSerializer                     { private get; set; }
        [Inject] public  BravoNor.Multiplayer.Config.BuildInfoProvider            BuildInfoProvider                  { private get; set; }
        [Inject] public  BravoNor.Multiplayer.Config.AssetBundleInfoProvider      AssetBundleInfoProvider            { private get; set; }
        [Inject] public  SocialPresenceSetCustomMetadataSignal                    SocialPresenceSetCustomMetadataSignal          { private get; set; }
        [Inject] public  SocialChallengeAllowClientOpponentDenialSignal           SocialChallengeAllowClientOpponentDenialSignal { private get; set; }
        [Inject] public  SocialChallengeGetClientOpponentDenialReasonSignal       SocialChallengeGetClientOpponentDenialReasonSignal {private get;set;}
        [Inject] public  BravoNor.Engine.ChannelLogger                            ChannelLogger                       { private get; set; }

        /// <summary>
        /// Runs after the injected properties are set, which Init needs because it reads both info
        /// providers; the listeners are added only here, after the versions are cached.
        /// </summary>
        [PostConstruct]
        public void Init()
        {
            // System.Version throws on a string it cannot parse, so a malformed build version
            // stops Init before any listener is added.
            LocalClientVersion  = new Version(BuildInfoProvider.GetBuildVersion());
            LocalContentVersionString = AssetBundleInfoProvider.GetLoadedVersion();

            // A missing loaded content version becomes 0.0.0, which compares older than any real
            // content version and is also the string that is published and matched.
            if (LocalContentVersionString == null)
            {
                LocalContentVersionString = "0.0.0";
            }

            LocalContentVersion = new Version(LocalContentVersionString);

            SocialChallengeAllowClientOpponentDenialSignal.AddListener(CheckForVersionMismatch);
            SocialChallengeGetClientOpponentDenialReasonSignal.AddListener(GetDenyReasonForFriend);

            ChannelLogger.LogVerbose("SOCIAL",  $"[{nameof(HeroesCustomPresenceMetadataService)}] Init LocalClientVersion: {LocalClientVersion} LocalContentVersion: {LocalContentVersion}");
        }

        public void UpdateCustomMetadata()
        {
            // The client version is read fresh from the provider, while the content version is the
            // cached string, including the 0.0.0 fallback.
            HeroesCustomPresenceMetadata metadata = new HeroesCustomPresenceMetadata()
            {
                ClientVersion   = BuildInfoProvider.GetBuildVersion(),
                ContentVersion  = LocalContentVersionString
            };

            SocialPresenceSetCustomMetadataSignal.Dispatch(JsonSerializer.Serialize<HeroesCustomPresenceMetadata>(metadata));
        }

        public HeroesCustomPresenceMetadata Parse(string rawData)
        {
            return JsonSerializer.Deserialize<HeroesCustomPresenceMetadata>(rawData);
        }

        /// <summary>
        /// Denies when the friend has no metadata, when it cannot be parsed, or when its content
        /// version string is not exactly the local one; client versions are not checked here. The
        /// match is textual, so 1.2 and 1.2.0 differ. Otherwise invokeIfDeny is not called.
        /// </summary>
        private void CheckForVersionMismatch(FriendRecord friendRecord, Action invokeIfDeny)
        {
            ChannelLogger.LogVerbose("SOCIAL",  $"CheckForVersionMismatch raw friend metadata: {friendRecord.CustomGameMeta}");
            
            if (string.IsNullOrEmpty(friendRecord.CustomGameMeta))
            {
                invokeIfDeny.Invoke();

                return;
            }

            try
            {
                HeroesCustomPresenceMetadata heroesCustomMetadata = Parse(friendRecord.CustomGameMeta);
                if (LocalContentVersionString != heroesCustomMetadata.ContentVersion)
                {
                    invokeIfDeny.Invoke();
                }
            }
            catch (Exception e)
            {
                ChannelLogger.LogError("SOCIAL", $"Unable to check versions of friendRecord with raw CustomGameMeta: {friendRecord.CustomGameMeta} cause: {e}");
                invokeIfDeny.Invoke();
            }
        }


        /// <summary>
        /// Empty metadata reports the local build as newer. Otherwise client versions are compared
        /// first, and content versions only when the client versions are equal. Equal versions on
        /// both sides, or a parse failure, fall through to the unknown reason.
        /// </summary>
        private void GetDenyReasonForFriend(FriendRecord friendRecord, Action<string> callback)
        {
            if (String.IsNullOrEmpty(friendRecord.CustomGameMeta))
            {
                callback.Invoke(CHALLENGE_DENY_REASON_LOCAL_VERSION_IS_NEWER);

                return;
            }

            try
            {   
                HeroesCustomPresenceMetadata heroesCustomMetadata = Parse(friendRecord.CustomGameMeta);
                var opponentClientVersion = new Version(heroesCustomMetadata.ClientVersion);
                if (DenyReasonIsLocalClientNewer(opponentClientVersion, callback))
                {
                    return;
                }
                if (DenyReasonIsLocalClientOlder(opponentClientVersion, callback))
                {
                    return;
                }
                var opponentContentVersion = new Version(heroesCustomMetadata.ContentVersion);
                if (DenyReasonIsLocalContentNewer(opponentContentVersion, callback))
                {
                    return;
                }
                if (DenyReasonIsLocalContentOlder(opponentContentVersion, callback))
                {
                    return;
                }
           }
            catch (Exception e)
            {
                ChannelLogger.LogError("SOCIAL", $"Unable to check versions of friendRecord: {e}");
            }

            callback.Invoke(CHALLENGE_DENY_REASON_INVALID_UNKNOWN_REASON);
        }

        /// <summary>
        /// Each of the four helpers invokes the callback only when its comparison holds and returns
        /// that result, so the caller stops at the first true one. Example: local 2.1.0 against
        /// opponent 2.0.5 gives CompareTo 1, which reports the local build as newer.
        /// </summary>
        private bool DenyReasonIsLocalClientNewer(Version opponentClientVersion, Action<string> denyReasonCallback)
        {
            bool localClientIsNewer = LocalClientVersion.CompareTo(opponentClientVersion) > 0;
            if (localClientIsNewer)
            {
                denyReasonCallback.Invoke(CHALLENGE_DENY_REASON_LOCAL_VERSION_IS_NEWER);
            }
            return localClientIsNewer;
        }

        private bool DenyReasonIsLocalClientOlder(Version opponentClientVersion, Action<string> denyReasonCallback)
        {
            bool localClientIsOlder  = LocalClientVersion.CompareTo(opponentClientVersion) < 0;
            if (localClientIsOlder)
            {
                denyReasonCallback.Invoke(CHALLENGE_DENY_REASON_LOCAL_VERSION_IS_OLDER);
            }
            return localClientIsOlder;
        }

        private bool DenyReasonIsLocalContentNewer(Version opponentContentVersion, Action<string> denyReasonCallback)
        {
            bool localContentIsNewer = LocalContentVersion.CompareTo(opponentContentVersion) > 0;
            if (localContentIsNewer)
            {
                denyReasonCallback.Invoke(CHALLENGE_DENY_REASON_LOCAL_CONTENT_IS_NEWER);
            }
            return localContentIsNewer;
        }

        private bool DenyReasonIsLocalContentOlder(Version opponentContentVersion, Action<string> denyReasonCallback)
        {
            bool localContentIsOlder = LocalContentVersion.CompareTo(opponentContentVersion) < 0;
            if (localContentIsOlder)
            {
                denyReasonCallback.Invoke(CHALLENGE_DENY_REASON_LOCAL_CONTENT_IS_OLDER);
            }
            return localContentIsOlder;
        }
    }
}
