/*
 * Carries a presence key; SocialBinder routes each dispatch to SetPresenceStatusCommand.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class SetPresenceStatusSignal : Signal<HeroesPresenceKey>
    {
    }
}
