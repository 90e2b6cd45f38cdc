/*
 * Wipes all PvE progress and saves at once. Save comes after the clear, so the cleared state is
 * what gets persisted.
 */
using BravoNor.Application;
using BravoNor.Progression;

namespace BravoNor.Game
{
    public class ClearPlayerProgressCommand : HeroesCommand
	{
        [Inject]
	    public PvEProgressTracker PvEProgressTracker { private get; set; }

        public override void Execute()
	    {
	        PvEProgressTracker.ClearAllProgress();
	        PvEProgressTracker.Save();
	    }
	}
}
