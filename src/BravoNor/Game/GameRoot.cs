using strange.extensions.injector.api;
using UnityEngine;

namespace BravoNor.Game
{
    public abstract class BaseGameRoot : strange.extensions.context.impl.ContextView
    {
        protected BaseGameRoot()
        {
        }

        public void SendStartGameSignal()
        {
            // Assumes the context is a GameContext; any other context throws an
            // InvalidCastException.
            var gameContext = (GameContext) context;
            gameContext.GetStartGameSignal().Dispatch();
        }
        
        public void SendGameRemovedSignal()
        {
            var gameContext = (GameContext) context;
            gameContext.GetGameRemovedSignal().Dispatch();
        }

    }

    /// <summary>
    /// This class is the game entry point for Unity and must be present in the first loaded Scene.
    /// </summary>
    public class GameRoot : BaseGameRoot
    {
        void Awake()
        {
            // Starts a local PvE game context as soon as the scene wakes.
            context = new LocalPveGameContext(this, true);
            context.Start(); 
        }
    }
}
