/*
 * Stands in for the server reward poller without making any request. BeginPollForRewards schedules
 * a coroutine on the AsyncScheduler, and each coroutine raises exactly one of the two events after
 * a fixed wait. With ShouldSimulateFailure set, it waits three seconds and raises ErrorOccurred;
 * otherwise it waits one second and raises RewardsReceived with two fixed gem rewards. No state is
 * kept between polls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.GameOver;
using strange.extensions.context.api;
using UnityEngine;
using strange.extensions.injector.api;
using BravoNor.Multiplayer;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;

namespace BravoNor.Supersonic
{
    public class FakeIncentivizedAdRewardPoller : IIncentivizedAdRewardPoller
    {
        [Inject] public AsyncScheduler AsyncScheduler { private get; set; }

        private const float SUCCESS_DELAY_SECONDS = 1.0f;
        private const float FAILURE_DELAY_SECONDS = 3.0f;

        /// <summary>
        /// Both events start with an empty delegate, so they can be raised when nothing has
        /// subscribed.
        /// </summary>
        public event Action<String> ErrorOccurred = delegate { };
        public event Action<IList<Rewards>> RewardsReceived = delegate { };

        public bool ShouldSimulateFailure { get; set; }

        public void BeginPollForRewards(SupersonicPlacement placement)
        {
            AsyncScheduler.ScheduleCoroutine(FakePollingCoroutine());
        }

        private IEnumerator FakePollingCoroutine()
        {
            if (ShouldSimulateFailure)
            {
                yield return new WaitForSeconds(FAILURE_DELAY_SECONDS);
                ErrorOccurred("Fake Error Occurred");
            }
            else
            {
                yield return new WaitForSeconds(SUCCESS_DELAY_SECONDS);
                RewardsReceived(GenerateFakeRewards());
            }
        }

        private IList<Rewards> GenerateFakeRewards()
        {
            // Two entries of 50 and 10 gems, 60 gems in total.
            return new List<Rewards> { new Rewards { Gems = 50 }, new Rewards { Gems = 10 } };
        }
    }
}
