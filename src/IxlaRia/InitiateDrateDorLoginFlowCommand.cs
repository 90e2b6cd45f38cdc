/*
 * Starts the login flow with one call to the injected wrapper. The command keeps no state and does
 * not retain itself.
 */
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{

    public class InitiateDrateDorLoginFlowCommand : Command
    {

        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        public override void Execute()
        {

            IxlaRiaWrapper.InitiateDrateDorLoginFlow();

        }

    }

}
