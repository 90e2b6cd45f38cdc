/*
 * Declares three subclasses of IxlaRia social signals, covering presence custom metadata,
 * challenge opponent-denial permission and the denial reason, under the BravoNor.Social namespace.
 * None of them adds members.
 */
using IxlaRia;

namespace BravoNor.Social
{
	public class SocialPresenceSetCustomMetadataSignal : IxlaRia.SocialPresenceSetCustomMetadataSignal
	{
		public SocialPresenceSetCustomMetadataSignal()
		{
		}
	}

	public class SocialChallengeAllowClientOpponentDenialSignal : IxlaRia.SocialChallengeAllowClientOpponentDenialSignal
	{
		public SocialChallengeAllowClientOpponentDenialSignal()
		{
		}
	}

    public class SocialChallengeGetClientOpponentDenialReasonSignal : IxlaRia.SocialChallengeGetClientOpponentDenialReasonSignal
    {
        public SocialChallengeGetClientOpponentDenialReasonSignal()
        {
        }
    }
}
