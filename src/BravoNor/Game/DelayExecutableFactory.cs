using BravoNor.Engine;

namespace BravoNor.Game
{
    /// <summary>
    /// Every record goes to the delay processor, which decides from the game pace settings whether
    /// it is followed by a pause.
    /// </summary>
    public class DelayExecutableFactory : ExecutableFactory
    {
        [Inject]
        public RecordDelayProcessor RecordDelayProcessor { private get; set; }

        private RecordExecutable<Record> Executable;

        public Executable CreateExecutable(Record record)
        {
            if (Executable == null)
            {
                Executable = new RecordExecutable<Record>(RecordDelayProcessor.ProcessRecord);
            }
            return Executable;
        }
    }
}
