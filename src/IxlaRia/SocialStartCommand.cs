/*
 * Starts social systems from the injected SocialStartConfig: Enabled runs SetupSocial and Disabled
 * runs SetupDisabledSocial.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
    public class SocialStartCommand : Command
    {
        [Inject]
        public SocialStartConfig Config { get; set; }

        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { get; set; }

        public override void Execute()
        {
            // Any value other than these two matches no case, so no setup runs.
            switch (Config)
            {
                case SocialStartConfig.Enabled:
                    IxlaRiaWrapper.SetupSocial();
                    break;
                case SocialStartConfig.Disabled:
                    IxlaRiaWrapper.SetupDisabledSocial();
                    break;
            }
        }
    }
}
