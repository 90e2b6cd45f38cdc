/*
 * Asks the reward server whether a watched ad earned rewards and reports the outcome through two
 * events. BeginPollForRewards stores the placement, reads a retry count and delay from GATS, and
 * TryWebRequest sends a GET through the AuthChecked processor with auth, version and reward-name
 * headers. OnSuccess keeps only EA_SQUARED entries; if none remain, it re-sends after the delay
 * while retries last, and otherwise raises ErrorOccurred. A server error dispatches
 * VideoAdErrorSignal and raises ErrorOccurred without retrying. The retry fields are per poll, so
 * starting a new poll while one is pending overwrites them.
 */
using ChannelNames = BravoNor.Engine.LogChannels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.GameOver;
using BravoNor.Multiplayer;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using strange.extensions.context.api;
using UnityEngine;
using strange.extensions.injector.api;

namespace BravoNor.Supersonic
{
    public class IncentivizedAdRewardPoller : IIncentivizedAdRewardPoller
    {
        private const string EA_SQUARED_REWARD_TYPE = "EA_SQUARED";
        /// <summary>
        /// GatsIncentivizedAdsRetryParametersProvider reads the same GATS key but falls back to 1,
        /// where this class falls back to 2.
        /// </summary>
        private const string GATS_EA_SQUARED_REWARD_POLL_RETRIES_KEY = "IncentivizedAdRewardPollerRetries";
        private const string GATS_EA_SQUARED_REWARD_POLL_SECONDS_BETWEEN_RETRIES_KEY = "IncentivizedAdRewardPollerSecondsBetweenRetries";
        private const int DEFAULT_EA_SQUARED_REWARD_POLL_RETRIES = 2;
        private const float DEFAULT_EA_SQUARED_SECONDS_BETWEEN_POLL_RETRIES = 2.5f;

        [Inject]
        public WebRequestFactory WebRequestFactory { private get; set; }

        [Inject(WebRequestProcessorNamedType.AuthChecked)]
        public WebRequestProcessor WebRequestProcessor { private get; set; }

        [Inject]
        public ServerEnvironment ServerEnvironment { private get; set; }

        [Inject]
        public VideoAdErrorSignal VideoAdErrorSignal { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        [Inject]
        public AsyncScheduler AsyncScheduler { private get; set; }

        public event Action<String> ErrorOccurred = delegate { };
        public event Action<IList<Rewards>> RewardsReceived = delegate { };

        /// <summary>
        /// Counts retries left, not total attempts: with the default of 2, up to three requests are
        /// sent.
        /// </summary>
        private int RetryCountRemaining;
        private float SecondsBetweenPollRetries;
        private SupersonicPlacement Placement;

        public void BeginPollForRewards(SupersonicPlacement placement)
        {
            Placement = placement;
            // Read fresh on every poll, so a GATS change takes effect on the next
            // BeginPollForRewards.
            RetryCountRemaining = GatsClient.GetIntegerProperty(GATS_EA_SQUARED_REWARD_POLL_RETRIES_KEY, DEFAULT_EA_SQUARED_REWARD_POLL_RETRIES);
            SecondsBetweenPollRetries = GatsClient.GetFloatProperty(GATS_EA_SQUARED_REWARD_POLL_SECONDS_BETWEEN_RETRIES_KEY, DEFAULT_EA_SQUARED_SECONDS_BETWEEN_POLL_RETRIES);

            TryWebRequest();
        }

        private void TryWebRequest()
        {
            var checkForRewardsUrl = GenerateCheckForAdRewardsUrl();

            // OnSuccess and OnError are the callbacks, and each attempt builds a new request with
            // fresh headers.
            var webRequest = WebRequestFactory.CreateSerializedJsonGetRequest<IncentivizedAdRewardsDto>(checkForRewardsUrl, OnSuccess, OnError);

            WebRequestFactory.AddAuthTokenHeaders(webRequest);
            WebRequestFactory.AddVersionsHeaders(webRequest);
            // The header carries the placement's reward name, not its placement name.
            webRequest.HeaderProviders.Add(new IncentivizedAdPlacementWebRequestNameHeaderProvider(Placement.getRewardName()));


            WebRequestProcessor.Process(webRequest);
        }

        private string GenerateCheckForAdRewardsUrl()
        {
            return ServerEnvironment.GetBaseRewardUrl() + ServerEnvironment.GetEa2RelativeRewardUrl();
        }

        private void OnSuccess(IncentivizedAdRewardsDto successResponse)
        {
            ChannelLogger.LogDebug(ChannelNames.ADS, "Check for reward SUCCESS: " + successResponse);

            var convertedRewards = new List<Rewards>();
            // Entries of any other type are skipped, so a reply holding only other types counts as
            // empty and triggers a retry.
            foreach (var adReward in successResponse.rewards)
            {
                if (adReward.rewardType != EA_SQUARED_REWARD_TYPE)
                {
                    continue;
                }

                var actualReward = ConvertAdRewardDtoToRewards(adReward);
                convertedRewards.Add(actualReward);
            }

            if (convertedRewards.Count == 0)
            {
                // Trace with 2 retries: the first empty reply logs "Retrying 2", leaves 1 and
                // reschedules. The second leaves 0, and the third finds 0 and raises
                // ErrorOccurred, after about 5 seconds of delay at the 2.5 default.
                if (RetryCountRemaining > 0)
                {
                    ChannelLogger.LogWarning(ChannelNames.ADS, string.Format("No rewards received from video ad reward poller. Retrying {0} more times.", RetryCountRemaining));
                    RetryCountRemaining--;

                    AsyncScheduler.ScheduleCoroutine(TryWebRequestAfterDelay(SecondsBetweenPollRetries));
                }
                else
                {
                    ChannelLogger.LogWarning(ChannelNames.ADS, "No rewards received from video ad reward poller.");
                    ErrorOccurred("No rewards received");
                }
            }
            else
            {
                // The log lists each converted Rewards on its own tab-indented line before the
                // event fires.
                var rewardDescriptionStringBuilder = new StringBuilder();
                rewardDescriptionStringBuilder.AppendLine(string.Format("Rewarding {0} reward items:", convertedRewards.Count));
                foreach (var rewards in convertedRewards)
                {
                    rewardDescriptionStringBuilder.AppendLine("\t" + rewards);
                }
                ChannelLogger.LogDebug(ChannelNames.ADS, rewardDescriptionStringBuilder.ToString());

                RewardsReceived(convertedRewards);
            }
        }

        /// <summary>
        /// Runs on the AsyncScheduler so the wait does not block; each run sends a new request.
        /// </summary>
        private IEnumerator TryWebRequestAfterDelay(float secondsDelay)
        {
            yield return new WaitForSeconds(secondsDelay);
            TryWebRequest();
        }

        /// <summary>
        /// Copies gems and sparks only; this conversion reads no other DTO fields.
        /// </summary>
        private Rewards ConvertAdRewardDtoToRewards(IncentivizedAdRewardDto rewardsDto)
        {
            var rewards = new Rewards
            {
                Gems = rewardsDto.gemsAwarded,
                Sparks = rewardsDto.sparksAwarded
            };
            return rewards;
        }

        /// <summary>
        /// Unlike empty replies, server errors are not retried; the signal and the event both carry
        /// the error text.
        /// </summary>
        private void OnError(ServerErrorResponseDto errorResponse)
        {
            var errorText = errorResponse.ToString();
            ChannelLogger.LogWarning(ChannelNames.ADS, "Check for reward ERROR: " + errorText);

            VideoAdErrorSignal.Dispatch(errorText, Placement);
            ErrorOccurred(errorText);
        }
    }
}
