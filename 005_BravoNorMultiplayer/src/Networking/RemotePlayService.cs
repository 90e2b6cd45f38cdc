using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Carries out a play in an online match by sending it to the game's server as a play
    /// message; the play succeeds once the message is sent and fails with a socket error when it
    /// cannot be.
    /// </summary>
    public class RemotePlayService : BaseService
    {
        [Inject]
        public PvPGameConnector Connector { private get; set; }
        [Inject]
        public ISerializationPlatform SerializationPlatform { private get; set; }

        public override void Process(Play play)
        {
            Connector.Send(PvpResponseType.PLAY, SerializationPlatform.Serialize(play),
                DispatchSuccessDelegate, delegate { DispatchFailureDelegate(ServiceFailure.SocketError); });
        }
    }
}
