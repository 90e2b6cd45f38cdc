/*
 * Sends ad requests to the injected DraperService, adding the current targeting attributes and
 * debug logging. GetAds wraps the service's callback-only GetAds in a coroutine that polls for the
 * result every 0.1 seconds. It reports success with the queue, or failure once the timeout timer
 * expires. Load builds attributes the same way and forwards them. ShowInterstitial guards against
 * a null completion callback before showing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LanroNix.DraperClient;
using LanroNix.Utilities;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Draper
{
    public class HeroesDraperClientImpl : HeroesDraperClient
    {
        [Inject]
        public DraperService DraperService { private get; set; }
        [Inject]
        public DraperAttributesBuilderInterface AttributesBuilder { private get; set; }
        [Inject]
        public Utilities.TimerFactory TimerFactory { private get; set; }
        [Inject]
        public Engine.Utilities.IRoutineRunner RoutineRunner { private get; set; }
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// The timer starts before the coroutine is queued, so timeoutInSeconds is measured from
        /// this call. With 5, any poll after five seconds that still finds no queue reports
        /// failure.
        /// </summary>
        public void GetAds(string placementName, Action<bool, Queue<DraperNativeUnityAd>> onCompletion, int timeoutInSeconds)
        {
            var attributes = AttributesBuilder.BuildCurrentAttributes();

            LogDraperRequest("GetAds", placementName, attributes);

            ITimer timer = TimerFactory.GetTimer();
            timer.Start(timeoutInSeconds);

            RoutineRunner.StartCoroutine(DoGetAds(placementName, onCompletion, attributes, timer));
        }

        private void GetAds(string placementName, Dictionary<string, string> attributes, Action<Queue<DraperNativeUnityAd>> onCompletion)
        {
            DraperService.GetAds(placementName, attributes, onCompletion);
        }

        /// <summary>
        /// onCompletion is called exactly once: either (true, queue) or (false, null). If the
        /// service answers after the timeout, the lambda still stores the queue, but the loop has
        /// already ended, so nobody reads it. If the service answers with a null queue, the loop
        /// keeps waiting until the timeout.
        /// </summary>
        private IEnumerator DoGetAds(string placementName, Action<bool, Queue<DraperNativeUnityAd>> onCompletion, Dictionary<string, string> attributes, ITimer timer)
        {
            bool done = false;
            Queue<DraperNativeUnityAd> adQueue = null;
            GetAds(placementName, attributes, ads => adQueue = ads);
            while (!done)
            {
                if (adQueue != null)
                {
                    done = true;
                    ChannelLogger.LogVerbose("DRAPER", () => LogDraperSuccess(placementName, adQueue));
                    onCompletion(true, adQueue);
                }
                else
                {
                    if (timer.TimeoutExceeded())
                    {
                        done = true;
                        ChannelLogger.LogWarning("DRAPER", "DoGetAds timed out for placement: " + placementName);
                        onCompletion(false, null);
                    }
                    else
                    {
                        // Checking adQueue first means a result that arrives in the same frame the
                        // timer expires still counts as a success.
                        yield return new WaitForSeconds(0.1f);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the verbose log text: a header with the placement, then one block per queued ad.
        /// ToArray walks a snapshot, so the queue handed to onCompletion is not dequeued.
        /// </summary>
        private string LogDraperSuccess(string placementName, Queue<DraperNativeUnityAd> adQueue)
        {
            StringBuilder sb = new StringBuilder("Draper response for ")
                .Append(placementName).Append("\n");

            foreach (var ad in adQueue.ToArray())
            {
                sb.AppendFormat("ad with clickTrackUrl:{0}\n{1}", ad.installTrackUrl, ad.GetPayload());
            }

            return sb.ToString();
        }

        public void Load(string placementName, Action<bool> onLoaded)
        {
            var attributes = AttributesBuilder.BuildCurrentAttributes();

            LogDraperRequest("Load", placementName, attributes);

            DraperService.Load(placementName, attributes, onLoaded, 10);
        }

        public void ShowInterstitial(ShowCompletedDelegate adFinishedCallbackTrueArgMeansAdWasClicked)
        {
            // Swapping null for a no-op delegate means DraperService.Show always receives a
            // callable completion delegate. Callers such as the interstitial coordinator may pass
            // null.
            adFinishedCallbackTrueArgMeansAdWasClicked = adFinishedCallbackTrueArgMeansAdWasClicked ?? delegate(bool clickHappened) { };
            
            DraperService.Show(adFinishedCallbackTrueArgMeansAdWasClicked);
        }

        /// <summary>
        /// The message is built inside a lambda handed to LogDebug. Copying into a SortedDictionary
        /// prints the attribute keys in sorted order, so two requests with the same attributes
        /// produce identical text.
        /// </summary>
        private void LogDraperRequest(string methodName, string placementName, Dictionary<string, string> attributes)
        {
            ChannelLogger.LogDebug("DRAPER", () =>
            {
                SortedDictionary<string, object> sortedDictionary = new SortedDictionary<string, object>();
                foreach (var kvp in attributes)
                {
                    sortedDictionary.Add(kvp.Key, kvp.Value);
                }

                StringBuilder sb = new StringBuilder("Draper.").Append(methodName).AppendLine()
                    .Append("  placement: ").Append(placementName).AppendLine()
                    .Append("  attributes:").AppendLine();
                foreach (var kvp in sortedDictionary)
                {
                    sb.Append("    ").Append(kvp.Key).Append(": ").Append(kvp.Value).AppendLine();
                }
                return sb.ToString();
            });
        }
    }
}
