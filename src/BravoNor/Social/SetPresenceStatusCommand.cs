/*
 * Runs when SetPresenceStatusSignal fires and receives the signal's presence key through
 * injection. It logs the key verbosely and hands the key's ToString text to the social service.
 */
using BravoNor.Application;
using BravoNor.Engine;
using strange.extensions.command.impl;

namespace BravoNor.Social
{
    public class SetPresenceStatusCommand : Command
    {
        [Inject]
        public HeroesPresenceKey PresenceKey { private get; set; }

        [Inject]
        public SocialService SocialService { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public override void Execute()
        {
            // The message is built inside a delegate, so the string concatenation only happens if
            // the logger calls it.
            ChannelLogger.LogVerbose(
                "SOCIAL",
                () =>
                {
                    return "SetPresenceStatusCommand " + PresenceKey;
                }
            );

            SocialService.SetPresenceStatus(PresenceKey.ToString());
        }
    }
}
