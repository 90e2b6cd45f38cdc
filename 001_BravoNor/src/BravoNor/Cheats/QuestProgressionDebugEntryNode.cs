using strange.extensions.signal.impl;

namespace BravoNor.Cheats
{
    /// <summary>
    /// A debug entry for one stage of the linear quest progression; its signal carries the stage.
    /// </summary>
    public class QuestProgressionDebugEntryNode
    {
        public readonly Signal<int> SetProgressionSignal = new Signal<int>();

        public readonly int Stage;

        public QuestProgressionDebugEntryNode(int stage)
        {
            Stage = stage;
        }
    }
}
