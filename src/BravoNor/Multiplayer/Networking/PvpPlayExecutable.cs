using System;
using System.Collections.Generic;
using BravoNor.Core;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// A play the opponent made ("p", the play's serialized bytes in base 64): it is carried out
    /// by the local service for its type, and the game is told its state changed, or why the play
    /// failed.
    /// </summary>
    public class PvpPlayExecutable : JsonExecutable
    {
        public const string PLAY_KEY = "p";

        [Inject]
        public ServiceFactory ServiceFactory { private get; set; }
        [Inject]
        public ISerializationPlatform SerializationPlatform { private get; set; }
        [Inject]
        public GameStateUpdateHandler GameStateUpdateHandler { private get; set; }

        public Dictionary<string, object> Data { get; set; }

        public void Execute()
        {
            Apply(new JsonValueProvider(Data).GetValue<string>(PLAY_KEY));
        }

        public void Apply(string encodedPlay)
        {
            Play play = SerializationPlatform.Deserialize(Convert.FromBase64String(encodedPlay), new Play());
            Service service = ServiceFactory.GetService(play.Type);
            if (service == null)
            {
                GameStateUpdateHandler.HandleFailure(ServiceFailure.InvalidPlayType);
                return;
            }
            new ServiceSubscription().Subscribe(service, GameStateUpdateHandler.HandleGameStateUpdated,
                GameStateUpdateHandler.HandleFailure);
            service.Process(play);
        }
    }
}
