/*
 * Decides whether the inbox has unseen messages by storing two player-prefs values when it is
 * marked seen: the cached version of the "ui/inbox" bundle, and a hash of three translated inbox
 * strings. A missing key, a different bundle version or a different text hash all count as unseen.
 * SetInboxSeen and ClearSeenState dispatch OnStateChanged so listeners can refresh.
 */
using strange.extensions.signal.impl;
using System.Text;
using BravoNor.Utilities;

namespace BravoNor.Inbox
{
    public class InboxState
    {
        public readonly Signal OnStateChanged = new Signal();

        /// <summary>
        /// The translations of these keys are joined in this order to form the hash string, so
        /// changing the list or its order changes the hash.
        /// </summary>
        private static readonly string[] InboxStrings = new string[] { "INBOX_TITLE", "INBOX_DISPLAY", "INBOX_LABEL" };

        private const string PLAYER_PREFS_KEY = "LAST_INBOX_VERSION_SEEN";
        private const string PLAYER_PREFS_HASH_KEY = "LAST_INBOX_VERSION_SEEN_HASH";
        private const string INBOX_BUNDLE = "ui/inbox";

        [Inject]
        public AssetBundleCacheInterface AssetBundleCache { private get; set; }

        [Inject]
        public PlayerPrefsProvider PlayerPrefsProvider { private get; set; }

        [Inject]
        public LocalizationMapper LocalizedText { private get; set; }

        public void SetInboxSeen()
        {
            // A bundle with no cached version is stored as -1, which HasUnseenMessages also uses,
            // so "no bundle" on both sides compares equal.
            int currentVersion = this.AssetBundleCache.GetCachedVersion(INBOX_BUNDLE)??-1;
            this.PlayerPrefsProvider.SetInt(PLAYER_PREFS_KEY, currentVersion);
            this.PlayerPrefsProvider.SetInt(PLAYER_PREFS_HASH_KEY, this.GetHashString().GetHashCode());
            this.OnStateChanged.Dispatch();
        }

        public bool HasUnseenMessages()
        {
            // If either key is missing, for example after ClearSeenState, the inbox counts as
            // unseen without checking versions.
            if (!this.PlayerPrefsProvider.HasKey(PLAYER_PREFS_KEY) ||
                !this.PlayerPrefsProvider.HasKey(PLAYER_PREFS_HASH_KEY))
            {
                return true;
            }
            
            int currentVersion = this.AssetBundleCache.GetCachedVersion(INBOX_BUNDLE)??-1;
            int prefsVersion = this.PlayerPrefsProvider.GetInt(PLAYER_PREFS_KEY, -1);
            if (prefsVersion != currentVersion)
            {
                return true;
            }

            // A change in any of the translated strings, such as a language switch, will usually
            // give a different hash and so report unseen messages.
            string currentHash = this.GetHashString();
            int prefsHash = this.PlayerPrefsProvider.GetInt(PLAYER_PREFS_HASH_KEY, -1);
            return (prefsHash != currentHash.GetHashCode());
        }

        public void ClearSeenState()
        {
            this.PlayerPrefsProvider.DeleteKey(PLAYER_PREFS_KEY);
            this.PlayerPrefsProvider.DeleteKey(PLAYER_PREFS_HASH_KEY);
            this.OnStateChanged.Dispatch();
        }

        public int? GetSeenVersion()
        {
            bool hasKey = this.PlayerPrefsProvider.HasKey(PLAYER_PREFS_KEY);
            // The -1 default is hidden by hasKey, but a stored -1 from a missing bundle is still
            // returned as -1 rather than null.
            int version = this.PlayerPrefsProvider.GetInt(PLAYER_PREFS_KEY, -1);
            return hasKey ? (int?)version : null;
		}

        public string GetHashString()
        {
            var builder = new StringBuilder();
            foreach (var inboxString in InboxStrings) {
              builder.Append(this.LocalizedText.TranslateString(inboxString));
            }
            return builder.ToString();
        }

        public int? GetCurrentVersion()
        {
            return this.AssetBundleCache.GetCachedVersion(INBOX_BUNDLE);
        }
    }
}
