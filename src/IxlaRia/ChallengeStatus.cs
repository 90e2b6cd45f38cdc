/*
 * Lists challenge states, each tagged with a DescriptionAttribute label; the labels for the sent,
 * received, accepted, canceled and declined states drop the Challenge prefix, and ToString still
 * returns the member name.
 */
using System.ComponentModel;

namespace IxlaRia
{
    public enum ChallengeStatus
    {
        [DescriptionAttribute("None")]
        None,

        [DescriptionAttribute("Preparing")]
        Preparing,

        [DescriptionAttribute("Sent")]
        ChallengeSent,

        [DescriptionAttribute("Received")]
        ChallengeReceived,

        [DescriptionAttribute("Accepted")]
        ChallengeAccepted,

        [DescriptionAttribute("Canceled")]
        ChallengeCanceled,

        [DescriptionAttribute("Declined")]
        ChallengeDeclined
    }
}
