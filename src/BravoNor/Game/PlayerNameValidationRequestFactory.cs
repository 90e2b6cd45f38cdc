/*
 * Builds a new validation request on every call, passing in the injected nexus, logger and error
 * checker. This gives each request its own stored name and callback.
 */
using BravoNor.Engine;
using BravoNor.Identity;

namespace BravoNor.Game
{
    public class PlayerNameValidationRequestFactory
    {
        [Inject]
        public NimbleNexus NimbleNexus { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }
        [Inject]
        public NimbleErrorChecker NimbleErrorChecker { private get; set; }

        public PlayerNameValidationRequest Create()
        {
            return new PlayerNameValidationRequest(NimbleNexus, Logger, NimbleErrorChecker);
        }

    }
}
