/*
 * Signal carrying the action to run once the post-game holding screen is visible.
 */
using System;
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    public class ShowPostGameHoldingTankSignal : Signal<System.Action>
    {
    }
}
