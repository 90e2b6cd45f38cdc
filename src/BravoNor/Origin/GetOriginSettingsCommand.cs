/*
 * Loads Origin settings and holds the command until the client's callback releases it.
 */
using BravoNor.Common;
using BravoNor.Purchasing;

namespace BravoNor.Origin
{
    public class GetOriginSettingsCommand : OriginCommandBase
    {
        public GetOriginSettingsCommand()
        {
        }

        protected override void OnExecute()
        {
            // When the client is unavailable, the command returns without retaining and fetches
            // nothing.
            if (!Client.Available) {
                return;
            }

            Retain();
            Client.GetOriginSettings(Release);
        }
    }
}
