/*
 * The string payload is injected into SocialPresenceSetCustomMetadataCommand as Metadata.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class SocialPresenceSetCustomMetadataSignal : Signal<string>
    {
    }
}
