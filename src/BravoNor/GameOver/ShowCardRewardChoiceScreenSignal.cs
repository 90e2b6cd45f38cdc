/*
 * Signal carrying a list of card ids for the card reward choice screen.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    public class ShowCardRewardChoiceScreenSignal : Signal<List<int>>
    {
    }
}
