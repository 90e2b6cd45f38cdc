/*
 * Registers a fixed table of custom presence states with the social service. Each entry maps a
 * HeroesPresenceKey name to a localization key and to two flags: whether a friend in that state
 * can get chat toasts, and whether they can be challenged. Every entry is marked online.
 * CreateHeroesPresenceMeanings needs SocialService injected first. InitiateSocialComponentsCommand
 * calls it after the service's own initialisation and before it sets the player's status to one of
 * these keys.
 */
using System.Collections.Generic;
using IxlaRia;

namespace BravoNor.Social
{
    public class HeroesPresence
    {
        /// <summary>
        /// StatusID is the enum member's name from ToString, so renaming a HeroesPresenceKey member
        /// changes the ID sent for that state. Several keys share a message. PvpSelectScreen reuses
        /// the landing text, while OpeningPacks, EndOfGameRewardFlow and Store reuse the busy text
        /// with toasts and challenges off. The three PvP states allow chat toasts but not
        /// challenges. The deck editor, PvE, collection, landing, select and event hub states allow
        /// both. Default and Busy allow neither.
        /// </summary>
        private readonly List<UserPresence> HeroesSocialPresences = new List<UserPresence>()
        {
                new UserPresence() {StatusID = HeroesPresenceKey.Default.ToString(),            LocalizedStatusMessage = "FRIEND_PRESENCE_ONLINE", CanChatToast = false, Challengeable = false, IsOnline = true},
                new UserPresence() {StatusID = HeroesPresenceKey.Busy.ToString(),               LocalizedStatusMessage = "FRIEND_PRESENCE_BUSY", CanChatToast = false, Challengeable = false, IsOnline = true },
                new UserPresence() {StatusID = HeroesPresenceKey.DeckEditor.ToString(),         LocalizedStatusMessage = "FRIEND_PRESENCE_DECKEDITOR", CanChatToast = true, Challengeable = true, IsOnline = true },
                new UserPresence() {StatusID = HeroesPresenceKey.GamePve.ToString(),            LocalizedStatusMessage = "FRIEND_PRESENCE_GAMEPVE", CanChatToast = true, Challengeable = true, IsOnline = true },
                new UserPresence() {StatusID = HeroesPresenceKey.GamePvePlant.ToString(),       LocalizedStatusMessage = "FRIEND_PRESENCE_GAMEPVE_PLANT", CanChatToast = true, Challengeable = true, IsOnline = true },
                new UserPresence() {StatusID = HeroesPresenceKey.GamePveZombie.ToString(),      LocalizedStatusMessage = "FRIEND_PRESENCE_GAMEPVE_ZOMBIE", CanChatToast = true, Challengeable = true, IsOnline = true },
                new UserPresence() {StatusID = HeroesPresenceKey.GamePvp.ToString(),            LocalizedStatusMessage = "FRIEND_PRESENCE_GAMEPVP", CanChatToast = true, Challengeable = false, IsOnline = true },
                new UserPresence() {StatusID = HeroesPresenceKey.GamePvpCasual.ToString(),      LocalizedStatusMessage = "FRIEND_PRESENCE_GAMEPVP_CASUAL", CanChatToast = true, Challengeable = false, IsOnline = true },
                new UserPresence() {StatusID = HeroesPresenceKey.GamePvpRanked.ToString(),      LocalizedStatusMessage = "FRIEND_PRESENCE_GAMEPVP_RANKED", CanChatToast = true, Challengeable = false, IsOnline = true },
                new UserPresence() {StatusID = HeroesPresenceKey.Collection.ToString(),         LocalizedStatusMessage = "FRIEND_PRESENCE_COLLECTION", CanChatToast = true, Challengeable = true, IsOnline = true },
                new UserPresence() {StatusID = HeroesPresenceKey.LandingScreen.ToString(),      LocalizedStatusMessage = "FRIEND_PRESENCE_LANDING", CanChatToast = true, Challengeable = true, IsOnline = true },
                new UserPresence() {StatusID = HeroesPresenceKey.PvpSelectScreen.ToString(),    LocalizedStatusMessage = "FRIEND_PRESENCE_LANDING", CanChatToast = true, Challengeable = true, IsOnline = true },
                new UserPresence() {StatusID = HeroesPresenceKey.OpeningPacks.ToString(),       LocalizedStatusMessage = "FRIEND_PRESENCE_BUSY", CanChatToast = false, Challengeable = false, IsOnline = true },
                new UserPresence() {StatusID = HeroesPresenceKey.EndOfGameRewardFlow.ToString(),LocalizedStatusMessage = "FRIEND_PRESENCE_BUSY", CanChatToast = false, Challengeable = false, IsOnline = true },
                new UserPresence() {StatusID = HeroesPresenceKey.Store.ToString(),              LocalizedStatusMessage = "FRIEND_PRESENCE_BUSY", CanChatToast = false, Challengeable = false, IsOnline = true },
                new UserPresence() {StatusID = HeroesPresenceKey.EventHub.ToString(),           LocalizedStatusMessage = "FRIEND_PRESENCE_ONLINE", CanChatToast = true, Challengeable = true, IsOnline = true },
        };

        [Inject]
        public SocialService SocialService { private get; set; }

        /// <summary>
        /// Sends the entries in list order, one PresenceAddCustomDefinition call each. Nothing here
        /// stops a second call from sending the whole table again.
        /// </summary>
        public  void CreateHeroesPresenceMeanings()
        {
            for (var i = 0; i < HeroesSocialPresences.Count; i++)
            {
                SocialService.PresenceAddCustomDefinition(HeroesSocialPresences[i]);
            }
        }
    }
}
