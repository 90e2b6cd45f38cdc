/*
 * Chooses which reward poller to use. The fake poller, which answers after a fixed delay without
 * contacting the server, is returned in the editor, on Windows, when the debug config asks for it,
 * or on low-end devices. Every other case gets the server-polling poller. The method is virtual so
 * a subclass can change the choice.
 */
using BravoNor.Application;
using BravoNor.Cheats;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.GameOver;
using BravoNor.Multiplayer;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using UnityEngine;

namespace BravoNor.Supersonic
{
    public class IncentivizedAdsRewardPollerDecider
    {
        [Inject]
        public FakeIncentivizedAdRewardPoller FakeIncentivizedAdRewardPoller { private get; set; }

        [Inject]
        public IncentivizedAdRewardPoller IncentivizedAdRewardPoller { private get; set; }

        [Inject]
        public DefineReader DefineReader { private get; set; }

        [Inject]
        public DebugConfig DebugConfig { private get; set; }

        [Inject]
        public LowEndDeviceChecker LowEndDeviceChecker { private get; set; }

        public virtual IIncentivizedAdRewardPoller GetRewardPoller()
        {
            if (DefineReader.IsEditor() || DefineReader.IsWindows(false) || DebugConfig.UseFakeAdRewardPoller || LowEndDeviceChecker.IsLowEndDevice())
            {
                return FakeIncentivizedAdRewardPoller;
            }

            return IncentivizedAdRewardPoller;
        }
    }
}
