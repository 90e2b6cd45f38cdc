using strange.extensions.command.impl;

namespace IxlaRia
{
    /// <summary>
    /// Stores the metadata in a static field on IxlaRiaUser.
    /// </summary>
    public class SocialPresenceSetCustomMetadataCommand : Command
    {
        [Inject]
        public string Metadata { private get; set; }

        public override void Execute()
        {
            // Overwrites any earlier value.
            IxlaRiaUser.StaticGamePresenceMeta = Metadata;
        }
    }
}
