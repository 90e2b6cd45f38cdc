/*
 * Qualifies the player only when a local inventory exists and fewer than Days whole days lie
 * between its install time and DateTimeFactory.UtcNow. Partial days are dropped, so 47 hours
 * counts as 1 day.
 */
using BravoNor.Inventory;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.LocalNotifications
{
    public class UserDaysSinceInstallIsLessThan : UserStateCondition
    {
        public DateTimeFactory DateTimeFactory;
        public PlayerInventoryHolder PlayerInventoryHolder;
        public int Days;

        public bool UserQualifies()
        {
            if (!PlayerInventoryHolder.HasLocalPlayerInventory())
            {
                return false;
            }

            return (DateTimeFactory.UtcNow() - PlayerInventoryHolder.GetLocalPlayerInventory().GetInstallDateTime()).Days < Days;
        }

    }
}
