/*
 * Produces at most one initial-install reminder, and only for a recent, non-resurrected player. It
 * returns an empty list when there is no local inventory, when the "install" campaign is squelched
 * remotely, or when the config has no InitialInstall entry. Otherwise it combines a user-tag check
 * with a days-since-install check whose limit comes from a remote integer (default 1). A
 * qualifying player gets a note built from the first matching config entry, timed from the install
 * date converted to local time.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using BravoNor.Multiplayer.Networking;
using BravoNor.Identity;

namespace BravoNor.LocalNotifications
{
    public class InitialInstallNotificationsBuilder : LocalNotificationBuilder
    {
        [Inject] public LocalNoteSquelcher LocalNoteSquelcher { private get; set; }
        [Inject] public DateTimeFactory DateTimeFactory { private get; set; }
        [Inject] public GatsClientInterface GatsClient { private get; set; }
        [Inject] public UserService UserService { private get; set; }

        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        public const string CAMPAIGN_ID = "install";
        public const string GATS_DAYS_FROM_INSTALL_PROPERTY = "InstallNoteDaysFromInstall";
        public const int GATS_DAYS_FROM_INSTALL_DEFAULT = 1;

        private UserStateCondition NoteCondition;

        public override List<LocalNoteDetails> GetAllPendingNotifications()
        {
            var notes = new List<LocalNoteDetails>();

            if (!PlayerInventoryHolder.HasLocalPlayerInventory())
            {
                return notes;
            }

            if (LocalNoteSquelcher.IsSquelched(CAMPAIGN_ID))
            {
                return notes;
            }

            var configs = Config.ConfigsForCategory(LocalNotificationManager.NotificationCategory.InitialInstall);
            if (configs.Count <= 0)
            {
                return notes;
            }

            var installDaysValue = GatsClient.GetIntegerProperty(GATS_DAYS_FROM_INSTALL_PROPERTY, GATS_DAYS_FROM_INSTALL_DEFAULT);
            
            // Rebuilt on every call, so the current remote day limit is used. With the default of
            // 1, only players in their first whole day after install qualify.
            NoteCondition = new AndCondition
            {
                Conditions = new List<UserStateCondition>
                {
                    new UserNotHasTag {UserTag = UserTag.ResurrectedUser, UserService = UserService},
                    new UserDaysSinceInstallIsLessThan {  Days = installDaysValue, PlayerInventoryHolder = PlayerInventoryHolder, DateTimeFactory = DateTimeFactory }
                }
            };

            if (!NoteCondition.UserQualifies())
            {
                return notes;
            }

            notes.Add(GetNoteDetails(configs[0], PlayerInventoryHolder.GetLocalPlayerInventory().GetInstallDateTime().ToLocalTime()));

            return notes;
        }
    }
}
