/*
 * Sends the player's presence to Origin. It looks up the status key with "_ORIGIN" appended, e.g.
 * "STATUS" reads "STATUS_ORIGIN". With no presence or an empty status, nothing is sent.
 */
using System;
using BravoNor.Application;
using BravoNor.AgeGate;
using BravoNor.Common;
using IxlaRia;
using BravoNor.Origin;

namespace BravoNor.Origin
{
    public class UpdateOriginPresenceCommand : TimedCommand
    {
        public UpdateOriginPresenceCommand() { }

        [Inject]
        public IxlaRiaUser IxlaRiaUser { get; set; }

        [Inject]
        public IOriginClient Client { get; set; }

        [Inject]
        public ILocalizer Localizer { get; set; }

        protected override void OnExecute()
        {
            var presence = IxlaRiaUser.PlayerPresence;
            if (presence != null && !String.IsNullOrEmpty(presence.LocalizedStatusMessage))
            {
                Client.UpdateUserPresence(Localizer.GetLocalizedString(presence.LocalizedStatusMessage+"_ORIGIN"));
            }
        }
    }
}
