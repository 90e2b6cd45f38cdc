/*
 * Adds Cheats menu entries that each raise an error of a chosen kind: a synchronous
 * NullReferenceException, a logged error, custom exceptions thrown at once or from scheduled
 * actions, a WWW request read before it finishes, and a context reload through the social service.
 */
using System;
using System.Collections;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Social;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class CheatExceptionThrowerDebugEntrySetBuilder : DebugEntrySetBuilder
    {
        [Inject]
        public SocialService SocialService { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public AsyncScheduler AsyncScheduler { private get; set; }

        [Inject]
        public ILastWwwRequestTracker LastWwwRequestTracker { private get; set; }

        public void AddEntries(DebugMenuEntrySet entrySet)
        {
            entrySet.AddActionEntry("Cheats/Throw NullReferenceException", () => { throw new NullReferenceException(); });

            entrySet.AddActionEntry("Cheats/Log Error", () => { ChannelLogger.LogError("GAME", "This is a debug cheat error message: " + DateTime.Now); });

            entrySet.AddActionEntry("Cheats/Throw Custom Exception", () => { throw new DebugCheatFakeException("This is a fake exception for debugging."); });

            entrySet.AddActionEntry("Cheats/Throw A Few Exceptions",
                () =>
                {
                    // All three actions are scheduled before any of them runs, so the first throw
                    // cannot stop the other two from being queued.
                    AsyncScheduler.ScheduleAction(() => { throw new DebugCheatFakeException("This is a fake exception for debugging."); });
                    AsyncScheduler.ScheduleAction(() => { throw new DebugCheatSecondFakeException("This is the second fake exception for debugging."); });
                    AsyncScheduler.ScheduleAction(() => { throw new DebugCheatThirdFakeException("This is the third exception for debugging."); });
                });

            entrySet.AddActionEntry("Cheats/Trigger WWW Stream Error Synchronous", CauseAssetBundleWwwStreamError);

            entrySet.AddActionEntry("Cheats/Trigger WWW Stream Error with Coroutine", CauseAssetBundleWwwStreamErrorAsync);

            entrySet.AddActionEntry("Cheats/Trigger reload of context", () => { SocialService.PrepareForGameRestart(); });
        }

        /// <summary>
        /// Records the URL in the request tracker, then reads the response bytes right after
        /// starting the request, without waiting for it to finish.
        /// </summary>
        private void CauseAssetBundleWwwStreamError()
        {
            using (WWW www = new WWW("http://download.thinkbroadband.com/512MB.zip"))
            {
                ChannelLogger.LogDebug("COMMANDS", "Setting WwwTracker.LastWwwRequestUrl to http://download.thinkbroadband.com/512MB.zip");
                LastWwwRequestTracker.LastWwwRequestUrl = "http://download.thinkbroadband.com/512MB.zip";
                // The using block disposes of the request as soon as the read returns or throws.
                byte[] bundleAccessedTooSoon = www.bytes;
            }
        }

        public void CauseAssetBundleWwwStreamErrorAsync()
        {
            // Performs the same early read as the synchronous entry, but inside a coroutine run by
            // the scheduler, so any error arises during coroutine execution.
            AsyncScheduler.ScheduleCoroutine(DownloadCoroutine());
        }

        private IEnumerator DownloadCoroutine()
        {
            using (WWW www = new WWW("http://download.thinkbroadband.com/512MB.zip"))
            {
                ChannelLogger.LogDebug("COMMANDS", "Setting WwwTracker.LastWwwRequestUrl to http://download.thinkbroadband.com/512MB.zip");
                LastWwwRequestTracker.LastWwwRequestUrl = "http://download.thinkbroadband.com/512MB.zip";
                byte[] bundleAccessedTooSoon = www.bytes;
            }

            yield break;
        }
    }
}
