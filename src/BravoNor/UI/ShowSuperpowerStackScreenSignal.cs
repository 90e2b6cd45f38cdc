using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using BravoNor.Application;


namespace BravoNor.UI
{
    /// <summary>
    /// Carries the data that the superpower stack screen displays.
    /// </summary>
    public class ShowSuperpowerStackScreenSignal : Signal<SuperpowerStackViewData> 
    {
        // Nothing needed here - base Signal implementation is fine
    }
}
