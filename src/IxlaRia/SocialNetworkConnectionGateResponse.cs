/*
 * Pairs the actions for connected and not-connected cases; both are null unless set.
 */
using System;

namespace IxlaRia
{
    public struct SocialNetworkConnectionGateResponse
    {
        public Action NetworkConnectedAction;
        public Action NetworkNotConnectedAction;
    }
}
