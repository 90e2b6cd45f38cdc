using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Carries out the player's own play in an online match: the local service for its type plays
    /// it, and it is then sent to the game's server as a play message for the opponent, whose poll
    /// carries it out the same way. The play succeeds once the message is sent; it fails as the
    /// local service failed, or with a socket error when it cannot be sent.
    /// </summary>
    public class RemotePlayService : BaseService
    {
        [Inject]
        public PvPGameConnector Connector { private get; set; }
        [Inject]
        public ISerializationPlatform SerializationPlatform { private get; set; }
        [Inject]
        public ServiceFactory ServiceFactory { private get; set; }

        public override void Process(Play play)
        {
            // Serialized before the local service runs, which may hand the play back to its pool.
            byte[] bytes = SerializationPlatform.Serialize(play);
            Service local = ServiceFactory.GetService(play.Type);
            if (local == null)
            {
                DispatchFailureDelegate(ServiceFailure.InvalidPlayType);
                return;
            }
            new ServiceSubscription().Subscribe(local,
                delegate
                {
                    Connector.Send(PvpResponseType.PLAY, bytes, DispatchSuccessDelegate,
                        delegate { DispatchFailureDelegate(ServiceFailure.SocketError); });
                },
                DispatchFailureDelegate);
            local.Process(play);
        }
    }
}
