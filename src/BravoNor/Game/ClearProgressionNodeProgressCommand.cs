/*
 * Clears PvE progress for the injected node, using its progression id and node index. Unlike the
 * command that clears all progress, this command calls no Save itself.
 */
using BravoNor.Application;
using BravoNor.Progression;

namespace BravoNor.Game
{
    public class ClearProgressionNodeProgressCommand : HeroesCommand
	{
        [Inject]
	    public PvEProgressTracker PvEProgressTracker { private get; set; }

        [Inject]
        public ProgressionNode ProgressionNode { private get; set; }

        public override void Execute()
	    {
	        PvEProgressTracker.ClearProgressForProgressionNode(ProgressionNode.ProgressionId, ProgressionNode.NodeIndex);
        }
	}
}
