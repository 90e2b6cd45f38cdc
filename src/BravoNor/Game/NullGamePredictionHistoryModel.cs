using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;
using BravoNor.Engine;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    /// <summary>
    /// Prediction model that records nothing and never blocks, so input is never held for server
    /// confirmation.
    /// </summary>
    public class NullGamePredictionHistoryModel : GamePredictionHistoryModel
    {
        public static void BindTo(IInjectionBinder binder)
        {
            // Bound as a singleton in place of the default model.
            binder.Bind<GamePredictionHistoryModel>().To<NullGamePredictionHistoryModel>().ToSingleton();
        }

        public void MarkAsProcessed(Record record) { }
        public bool IsProcessed(Record record) { return false; }
        public void ClearProcessState(Record record) { }
        public void BlockFor(Play play) { }
        public void UnblockFor(Play play) { }
        public bool IsBlocked { get { return false; } }
    }
}
