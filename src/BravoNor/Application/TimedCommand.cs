/*
 * Execute is sealed, so subclasses put their work in OnExecute, which Execute calls once per run.
 */
namespace BravoNor.Application
{
    public abstract class TimedCommand : HeroesCommand
    {
        protected TimedCommand()
        { }

        public sealed override void Execute()
        {
            OnExecute();
        }

        protected abstract void OnExecute();
    }
}
