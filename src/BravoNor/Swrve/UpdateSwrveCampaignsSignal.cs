using System;
using strange.extensions.signal.impl;

namespace BravoNor.Swrve
{
    /// <summary>
    /// Fetches the user's campaign resources again; the callback gets whether it worked.
    /// </summary>
    public class UpdateSwrveCampaignsSignal : Signal<Action<bool>>
    {
    }
}
