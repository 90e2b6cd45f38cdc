/*
 * Carries the action that is injected into ShowInitialLoginPromptCommand and used as the screen
 * context.
 */
using System;
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class ShowInitialLoginPromptSignal : Signal<Action>
    {
    }
}
