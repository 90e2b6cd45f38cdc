/*
 * Command that turns off highlights only while input is in the state of choosing a target for a
 * played card; in any other state it does nothing.
 */
using BravoNor.Application;

namespace BravoNor.Game
{
    public class DeactivatePlayTargetHighlightsCommand : HeroesCommand
    {
    	[Inject]
    	public GameInputState GameInputState { private get; set; }

    	[Inject]
    	public DeactivateHighlightSignal DeactivateHighlightSignal { private get; set; }

    	public override void Execute()
    	{
            if (GameInputStateUtils.IsChooseTargetForPlayCardState(GameInputState))
    		{
    			DeactivateHighlightSignal.Dispatch();
    		}
    	}
    }
}
