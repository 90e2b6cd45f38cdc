/*
 * A string signal that the debug menu's recipe entries dispatch with a recipe asset name.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Utilities
{
    public class StartTestGameAgainstRecipeDeckSignal : Signal<string>
    {
    }
}
