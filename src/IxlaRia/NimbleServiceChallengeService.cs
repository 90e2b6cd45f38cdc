/*
 * Turns incoming custom messages of type "challenge" into ChallengeEvent values and dispatches
 * them on the injected signal. Each event carries the sender id, the timestamp and the payload
 * still packed. Deserialize unpacks the payload only when a listener calls it. OnConnect ignores
 * the channels it receives.
 */
namespace IxlaRia
{
	public class NimbleServiceChallengeService : INimbleMessagingBase
	{
		public NimbleServiceChallengeService()
		{}

		[Inject]
		public OnChallengeMessageRecievedSignal OnChallengeMessageRecievedSignal { private get; set; }
		
		public struct ChallengeEvent
		{
			public string SenderPersonaID;
			public string PackedMessage;
			public long TimeStamp;

			public ChallengeEvent(string sender, string packedmessage, long timestamp)
			{
				SenderPersonaID = sender;
				PackedMessage = packedmessage;
				TimeStamp = timestamp;
			}

			public ChallengeMessage Deserialize()
			{
				return ChallengeMessage.DeserializeChallengeMessage(PackedMessage);
			}
		}

		public string MessageCustomType
		{
			get
			{
				return "challenge";
			}
		}

		public void DispatchMessageReceived(NimbleBridge_CustomMessage customMessage)
		{
			ChallengeEvent challengeEvent = new ChallengeEvent(customMessage.GetAuthorUserId(), customMessage.GetPayload(), customMessage.GetTimestamp());
			OnChallengeMessageRecievedSignal.Dispatch(challengeEvent);
		}

		public void OnConnect(NimbleBridge_MessagingChannel[] channels)
		{
		}
	}
}
