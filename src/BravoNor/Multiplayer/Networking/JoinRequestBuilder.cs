/*
 * Serializes in two layers: the ticket command becomes bytes, those bytes go into an envelope
 * marked Command and JoinGame, and the envelope itself is serialized. A reader decodes the
 * envelope first, then Data as its DataType names.
 */
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking {
	public class JoinRequestBuilder {
		private readonly ISerializationPlatform SerializationPlatform;

		public JoinRequestBuilder(ISerializationPlatform serializationPlatform) {
			SerializationPlatform = serializationPlatform;
		}

		public byte[] BuildJoinGameRequest(string ticket) {
			var command = new JoinGameWithTicketCommandDto {
				Ticket = ticket
			};

			var envelope = new PvpEnvelopeMessage {
				Type = "Command",
				DataType = "JoinGame",
				Data = SerializationPlatform.Serialize(command)
			};

			return SerializationPlatform.Serialize(envelope);
		}
	}
}
