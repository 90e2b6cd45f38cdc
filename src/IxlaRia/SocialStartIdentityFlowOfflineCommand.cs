/*
 * Removes the wrapper's nexus status listener and then starts the identity flow, in that order.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
    public class SocialStartIdentityFlowOfflineCommand : Command
    {
        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { get; set; }

        public override void Execute()
        {
            IxlaRiaWrapper.RemoveNexusStatusUpdateListener();
            IxlaRiaWrapper.StartIdentityFlow();
        }
    }
}
