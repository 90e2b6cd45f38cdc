/*
 * Copies the persona ID and display name from the Nimble Nexus persona into IxlaRiaUser. Because
 * those properties are backed by static fields, every IxlaRiaUser instance then sees them.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
    public class CachePlayerIdentityCommand : Command
    {
        [Inject]
        public IxlaRiaUser IxlaRiaUser { get; set; }

        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { get; set; }

        public override void Execute()
        {
            NimbleBridge_NexusPersona persona = IxlaRiaWrapper.NimbleNexus.GetPersona();
            IxlaRiaUser.PersonaID = persona.personaId;
            IxlaRiaUser.DisplayName = persona.displayName;
        }
    }
}
