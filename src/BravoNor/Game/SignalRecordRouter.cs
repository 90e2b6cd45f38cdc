using BravoNor.Engine;

namespace BravoNor.Game
{
    /// <summary>
    /// Hands each history record to its processor through the main executable factory, then to
    /// the delay factory, so the pause a record calls for follows its own animations.
    /// </summary>
    public class SignalRecordRouter : RecordExecutor
    {
        [Inject(ExecutableFactoryKeys.Main)]
        public ExecutableFactory MainFactory { private get; set; }

        [Inject(ExecutableFactoryKeys.Delay)]
        public ExecutableFactory DelayFactory { private get; set; }

        public void Execute(Record record)
        {
            MainFactory.CreateExecutable(record).Execute(record);
            DelayFactory.CreateExecutable(record).Execute(record);
        }
    }
}
