using System;
using strange.extensions.signal.impl;

namespace BravoNor.Swrve
{
    /// <summary>
    /// Asks for the campaign resources to be fetched again; the callback is told whether the fetch
    /// succeeded.
    /// </summary>
    public class UpdateSwrveCampaignsSignal : Signal<Action<bool>>
    {
    }
}
