/*
 * Payload-free signal marking that the quest screen has become visible.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Quests
{
    public class QuestScreenIsVisibleSignal : Signal
    {

    }
}
