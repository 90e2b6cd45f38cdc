/*
 * Defines the dismisser base, which signals when a game event should be dismissed. Also defines a
 * factory that builds the matching dismisser from the injection binder for a dismiss config.
 */
using BravoNor.Core.Data;
using BravoNor.Common;
using BravoNor.Utilities;
using Signal = strange.extensions.signal.impl.Signal;
using BravoNor.Application;
using BravoNor.Engine.Dtos;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    public abstract class GameEventDismisser
    {
        public readonly Signal DismissSignal = new Signal();

        public abstract void StartWaitingForDismissal();
        public abstract void StopWaitingForDismissal();
    }

    public class GameEventDismisserFactory
    {
        public GameEventDismisserFactory()
        {
        }

        [Inject]
        public IInjectionBinder Binder { private get; set; }


        public virtual GameEventDismisser CreateDismisser(GameEventDismissConfig config)
        {
            switch (config.Type)
            {
                // Default shares the Tap case, so any dismiss type not listed here gets a
                // tap-screen dismisser.
                default:
                case GameEventDismissType.Tap:
                    return Binder.GetInstance<TapScreenDismisser>();
                case GameEventDismissType.Card:
                    return Binder.GetInstance<PlayNextCardDismisser>();
                case GameEventDismissType.WaitForSeconds:
                    var dismisser = Binder.GetInstance<WaitForSecondsDismisser>();
                    // The wait time comes from the config and must be set before
                    // StartWaitingForDismissal, which reads it to schedule the dismissal.
                    dismisser.TimeToWait = config.TimeToWait;
                    return dismisser;
                case GameEventDismissType.TapFightButton:
                    return Binder.GetInstance<TapFightButtonDismisser>();
            }
        }
    }
}
