/*
 * When run, reads the current node's configuration and registers the game's turn structure with
 * the injector. It passes along whether that node disables the surprise phase.
 */
using BravoNor.Application;
using BravoNor.Core.Application;
using BravoNor.Core.Data;

namespace BravoNor.Game
{
	public class AddTurnStructureCommand : TimedCommand
	{
        [Inject]
	    public CurrentNodeConfigGrabber Graboid { private get; set; }

        [Inject]
	    public global::strange.extensions.injector.api.IInjectionBinder Binder { private get; set; }

	    protected override void OnExecute()
        {
            // The config is fetched on each execution, so the command reflects whichever node is
            // current at that moment.
            NodeConfig config = Graboid.GrabCurrentConfig();
            GameBinder.AddTurnStructure(Binder.injector, config.DisableSurprisePhase);
        }
	}
}
