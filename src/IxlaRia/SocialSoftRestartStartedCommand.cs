/*
 * Marks the app as soft-restarting by setting the injected config's flag to true; this command
 * never clears it.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
    public class SocialSoftRestartStartedCommand : Command
    {
        [Inject]
        public IIxlaRiaConfig IxlaRiaConfig { private get; set; }
        
        public override void Execute()
        {
            IxlaRiaConfig.IsAppSoftRestarting = true;
        }
    }
}
