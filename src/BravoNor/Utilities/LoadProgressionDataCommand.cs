/*
 * A timed command whose execution initializes ProgressionUtility and does nothing else.
 */
using BravoNor.Application;
using BravoNor.Progression;

namespace BravoNor.Utilities
{
    public class LoadProgressionDataCommand : TimedCommand
    {
        [Inject] public ProgressionUtility ProgressionUtility { private get; set; }

        protected override void OnExecute()
        {
            ProgressionUtility.Init();
        }
    }
}
