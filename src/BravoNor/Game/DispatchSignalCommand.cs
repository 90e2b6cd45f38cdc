/*
 * Dispatches whichever signal of type T is injected, so one command class can be bound to fire any
 * parameterless signal.
 */
using BravoNor.Application;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    /// <summary>
    ///     Dispatches a signal.
    /// </summary>
    public class DispatchSignalCommand<T> : HeroesCommand where T : Signal
    {
        [Inject] public T SignalToDispatch { private get; set; }

        public override void Execute()
        {
            SignalToDispatch.Dispatch();
        }
    }
}
