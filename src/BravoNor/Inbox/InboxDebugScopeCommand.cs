/*
 * Adds inbox items to a debug menu. The command's BuildEntries hands the menu's entry set to the
 * injected InboxDebugEntrySetBuilder, which registers two actions and one detail list. The actions
 * call InboxState directly: one clears the stored seen state, and the other marks the current
 * inbox as seen. The detail list reports the values that InboxState compares when it decides
 * whether messages are unseen. Both classes rely on injection to supply their dependencies before
 * the menu is built.
 */
using BravoNor.Utilities;
using System;
using System.Collections.Generic;

namespace BravoNor.Inbox
{
    public class InboxDebugScopeCommand : AddDebugMenuScopeCommand
    {
        public InboxDebugScopeCommand() { }
        
        [Inject]
        public InboxDebugEntrySetBuilder RelevantSet { private get; set; }
        
        protected override void BuildEntries(DebugMenuEntrySet entrySet)
        {
            this.RelevantSet.AddEntries(entrySet);
        }
    }

    public class InboxDebugEntrySetBuilder : DebugEntrySetBuilder
    {
        public InboxDebugEntrySetBuilder() { }

        [Inject]
        public InboxState InboxState { private get; set; }
        
        public void AddEntries(DebugMenuEntrySet entrySet)
        {
            // Clearing deletes both stored keys, so HasUnseenMessages reports unseen until the
            // inbox is marked seen again.
            entrySet.AddActionEntry("Inbox/Clear Seen State", this.ClearSeenState);
            entrySet.AddActionEntry("Inbox/Mark Current Message Seen", this.SetInboxSeen);
            entrySet.AddDetailListEntry("Inbox/📈Debug Info", this.GetDebugInfo);
        }

        private void ClearSeenState()
        {
            this.InboxState.ClearSeenState();
        }

        private void SetInboxSeen()
        {
            this.InboxState.SetInboxSeen();
        }

        private List<string> GetDebugInfo()
        {
            var debugInfo = new List<string>();
            debugInfo.Add("Inbox Debug Info:");

            var seenVersion = this.InboxState.GetSeenVersion();
            debugInfo.Add(string.Format("Version seen: {0}", seenVersion.HasValue ? seenVersion.Value.ToString() : "<none>"));
            
            var currentVersion = this.InboxState.GetCurrentVersion();
            debugInfo.Add(string.Format("Current Bundle Version: {0}", currentVersion.HasValue ? currentVersion.Value.ToString() : "<no ui/inbox bundle!>"));

            var currentHashString = this.InboxState.GetHashString();
            debugInfo.Add(string.Format("Current Hash String: '{0}' (hash: {1})", currentHashString, currentHashString.GetHashCode()));
            return debugInfo;
        }
    }
}
