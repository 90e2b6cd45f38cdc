/*
 * Keeps friend records keyed by persona id and reports each insertion and removal through
 * FriendAddedSignal and FriendRemovedSignal. Records either come from the injected factory or are
 * passed in ready-made. Every Add overload skips an id that is already present, so the first
 * record stored for an id wins. UpdateRecords reconciles the map with a full list from the
 * service: names are refreshed in place, new ids are added, and anonymous friends missing from the
 * list are removed.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class FriendsDatabase
    {
        [Inject]
        public IFriendRecordFactory FriendRecordFactory { private get; set; }

        private readonly Dictionary<string, FriendRecord> FriendsMap = new Dictionary<string, FriendRecord>();
        /// <summary>
        /// Builds a new list on every access, so changing the returned list never touches the map.
        /// </summary>
        public List<FriendRecord> FriendRecords { get { return GetFriendsRecords(); } }
        public Signal<FriendRecord> FriendAddedSignal = new Signal<FriendRecord>();
        public Signal<FriendRecord> FriendRemovedSignal = new Signal<FriendRecord>();

        public int Count { get { return this.FriendsMap.Count; } }

        public FriendRecord GetRecordForPersonaId(string personaId)
        {
            FriendRecord record = null;
            // On a miss, TryGetValue leaves record null; a null personaId makes the Dictionary
            // throw ArgumentNullException.
            this.FriendsMap.TryGetValue(personaId, out record);
            return record;
        }

        public string GetDisplayNameForPersonaId(string personaId)
        {
            FriendRecord record = this.GetRecordForPersonaId(personaId);
            // A missing friend yields an empty string rather than null.
            return (record != null) ? record.DisplayName : string.Empty;
        }

        public void Clear()
        {
            // Removal signals fire for every record before the map is emptied, so listeners can
            // still find the record by id while they handle it.
            foreach(KeyValuePair<string, FriendRecord> friend in this.FriendsMap)
            {
                this.FriendRemovedSignal.Dispatch(friend.Value);
            }

            this.FriendsMap.Clear();
        }

        public bool IsKeyPresentInFriendsMap(string key)
        {
            if (this.FriendsMap.ContainsKey(key))
                return true;
            else
                return false;
        }

        public void Add(FriendRecord friend)
        {
            // A duplicate id is ignored silently, with no signal.
            if (!IsKeyPresentInFriendsMap(friend.PersonaId))
            {
                this.FriendsMap.Add(friend.PersonaId, friend);
                this.FriendAddedSignal.Dispatch(friend);
            }
        }

        public void Remove(string personaId)
        {
            FriendRecord friendRecord = this.GetRecordForPersonaId(personaId);
            this.Remove(friendRecord);
        }

        public void Remove(FriendRecord friend)
        {
            if(friend == null)
            {
                return;
            }

            if (IsKeyPresentInFriendsMap(friend.PersonaId))
            {
                // Dispatched before the entry is removed, so listeners see the record still in the
                // map.
                FriendRemovedSignal.Dispatch(friend);
                FriendsMap.Remove(friend.PersonaId);
            }
        }

        public void Add(NimbleBridge_FriendsUser user, bool isAnonymousFriend = true)
        {
            if (!IsKeyPresentInFriendsMap(user.UserId))
            {
                FriendRecord newRecord = this.FriendRecordFactory.GetNewFriendRecord(user);

                // Applied before the add signal is dispatched, so FriendsNameValidator picks its
                // validator from the final flag.
                if(!isAnonymousFriend)
                {
                    newRecord.SetNonAnonymousFriend();
                }

                FriendsMap.Add(user.UserId, newRecord);
                FriendAddedSignal.Dispatch(newRecord);
            }
        }

        public void Add(NimbleBridge_NexusPersona user, bool isAnonymousFriend = true)
        {
            if (!IsKeyPresentInFriendsMap(user.personaId))
            {
                // Only the id and name are passed, so the factory uses the string constructor,
                // which also performs the social-name lookup.
                FriendRecord newRecord = this.FriendRecordFactory.GetNewFriendRecord(user.personaId, user.displayName);

                if (!isAnonymousFriend)
                {
                    newRecord.SetNonAnonymousFriend();
                }

                FriendsMap.Add(user.personaId, newRecord);
                FriendAddedSignal.Dispatch(newRecord);
            }
        }

        public void Add(NimbleBridge_FriendsUser[] users, bool isAnonymousFriend = true)
        {
            for (int i = 0; i < users.Length; i++)
            {
                // Each element is added before the next check, so an id repeated within the array
                // is stored only once.
                if (!IsKeyPresentInFriendsMap(users[i].UserId))
                {
                    FriendRecord newRecord = this.FriendRecordFactory.GetNewFriendRecord(users[i]);

                    if (!isAnonymousFriend)
                    {
                        newRecord.SetNonAnonymousFriend();
                    }

                    FriendsMap.Add(users[i].UserId, newRecord);
                    FriendAddedSignal.Dispatch(newRecord);
                }
            }
        }

        public void UpdateRecords(NimbleBridge_FriendsUser[] users, bool isAnonymousFriend = true)
        {
            // Fresh records are built for every incoming user; records for ids already in the map
            // are used only as a source for the new name and are then discarded.
            Dictionary<string, FriendRecord> newUsers = new Dictionary<string, FriendRecord>();

            for (int i = 0; i < users.Length; i++)
            {
                FriendRecord newRecord = this.FriendRecordFactory.GetNewFriendRecord(users[i].UserId, users[i].DisplayName);

                if (!isAnonymousFriend)
                {
                    newRecord.SetNonAnonymousFriend();
                }

                // Dictionary.Add throws if the array contains the same UserId twice.
                newUsers.Add(users[i].UserId, newRecord);
            }

            List<string> friendsToRemove = new List<string>();

            foreach (KeyValuePair<string, FriendRecord> friendRecord in FriendsMap)
            {
                // Example: the map holds A (anonymous), B (non-anonymous) and C (anonymous), and
                // the list is [A, D]. A's name is refreshed, B is kept because it is not
                // anonymous, C is queued for removal and D is added.
                if (newUsers.ContainsKey(friendRecord.Key))
                {
                    // Only DisplayName is copied, so the existing record keeps its presence, chat
                    // channel and unread count.
                    friendRecord.Value.DisplayName = newUsers[friendRecord.Key].DisplayName;
                    newUsers.Remove(friendRecord.Key);
                }
                else if(friendRecord.Value.IsAnonymousFriend)
                {
                    // Removal is deferred, because changing the Dictionary inside this foreach
                    // would throw InvalidOperationException.
                    friendsToRemove.Add(friendRecord.Key);
                }
            }

            foreach(KeyValuePair<string, FriendRecord> newUser in newUsers)
            {
                // Additions are dispatched before removals.
                FriendsMap.Add(newUser.Value.PersonaId, newUser.Value);
                FriendAddedSignal.Dispatch(newUser.Value);
            }

            for (int i = 0; i < friendsToRemove.Count; i++)
            {
                FriendRemovedSignal.Dispatch(FriendsMap[friendsToRemove[i]]);
                FriendsMap.Remove(friendsToRemove[i]);
            }

            newUsers.Clear();
            friendsToRemove.Clear();
        }

        public List<FriendRecord> GetFriendsRecords()
        {
            List<FriendRecord> friends = new List<FriendRecord>();
            foreach (KeyValuePair<string, FriendRecord> entry in this.FriendsMap)
            {
                friends.Add(entry.Value);
            }

            return friends;
        }
    }
}
