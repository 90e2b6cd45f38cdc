/*
 * Pairs an optional start callback with a sort order. LandingScreenEventManager sorts events by
 * SortOrder and invokes OnStartAction when an event is fired.
 */
using System;

namespace BravoNor.LandingScreen
{
    public class LandingScreenEvent
    {
        public Action OnStartAction;
        public LandingScreenEventSortOrder SortOrder;
    }
}
