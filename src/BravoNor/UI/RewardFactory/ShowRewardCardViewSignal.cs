/*
 * A signal whose only payload is an int. It adds nothing to the base Signal, so listeners receive
 * the int exactly as it was dispatched.
 */
using System;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using Object = UnityEngine.Object;
using GameObject = UnityEngine.GameObject;
using strange.extensions.mediation.api;
using BravoNor.Engine.Components;
using BravoNor.CardInspection;
using BravoNor.Utilities;


namespace BravoNor.UI.RewardFactory
{
    public class ShowRewardCardViewSignal : Signal<int> 
    {
        // Nothing needed here - base Signal implementation is fine
    }
}
