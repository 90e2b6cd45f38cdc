/*
 * Sends the SessionStart metric once the metrics client is initialized. A base payload for that
 * table gets the launch type key, load time, age, an empty FBID, the fullscreen flag and the
 * resolution, plus the Origin user id on Windows. The whole build-and-send runs inside a catch-all
 * that logs any exception as a METRICS error instead of letting it escape. A failure therefore
 * drops the event rather than stopping the caller.
 */
using System;
using System.Collections;
using BravoNor.AgeGate;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Origin;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// Plain data injected into the command: the load time and how the session was launched.
    /// </summary>
    public class CopernicusSessionStartEvent
    {
        public int LoadTime;
        public CopernicusSessionStartLaunchType LaunchType;
    }

    public class SendCopernicusSessionStartEventCommand : HeroesCommand
    {
        public SendCopernicusSessionStartEventCommand() { }
        
        [Inject]
        public CopernicusSessionStartEvent CopernicusSessionStartEvent {private get;set;}
        
        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }

        [Inject]
        public AgeValidationService AgeValidationService { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }
        
        [Inject]
        public IOriginClient OriginClient { private get; set;}
        
        [Inject]
        public ICopernicusBasePayloadBuilder CopernicusBasePayloadBuilder { private get; set; }
        
        [Inject]
        public IScreenPropertiesProvider ScreenPropertiesProvider { private get; set; }
        
        [Inject]
        public DefineReader Defines { private get; set; }

        public override void Execute()
        {
            // When the client is not initialized, returns without sending or logging anything.
            if (!CopernicusClient.IsInitialized()) return;
            
            try
            {
                Hashtable payload = CopernicusBasePayloadBuilder.BuildBasePayloadForTable(CopernicusTables.SessionStart);
                
                payload.Add("LaunchType", GetKeyForLaunchType(CopernicusSessionStartEvent.LaunchType));
                payload.Add("LoadTime", CopernicusSessionStartEvent.LoadTime);
                payload.Add("Age", AgeValidationService.GetAge());
                payload.Add("FBID", string.Empty);

                AddResolutionMetrics(payload);
                AddOriginMetrics(payload);
                
                CopernicusClient.SendMetric(CopernicusTables.SessionStart, payload);
            }
            catch (Exception e)
            {
                ChannelLogger.LogError("METRICS", $"What's causing this?: {e}");
            }            
        }

        private void AddResolutionMetrics(Hashtable payload)
        {
            payload.Add("IsFullScreen", ScreenPropertiesProvider.IsFullScreen);
            // Resolution is sent as width x height; for example, 1920 and 1080 give "1920x1080".
            payload.Add("Resolution", $@"{ScreenPropertiesProvider.ScreenWidth}x{ScreenPropertiesProvider.ScreenHeight}");
        }

        private void AddOriginMetrics(Hashtable payload)
        {
            // OriginID is added only when Defines reports Windows for the argument true; otherwise
            // the key is absent.
            if (Defines.IsWindows(true))
            {
                payload.Add("OriginID", OriginClient.UserId);
            }
        }

        private string GetKeyForLaunchType(CopernicusSessionStartLaunchType launchType)
        {
            // Push and local notification launches use the short keys PN and LN. Any unlisted
            // value throws ArgumentException, which the catch in Execute logs, so no SessionStart
            // event is sent.
            switch (launchType)
            {
                case CopernicusSessionStartLaunchType.Standard:
                    return "Standard";
                case CopernicusSessionStartLaunchType.Upgrade:
                    return "Upgrade";
                case CopernicusSessionStartLaunchType.Install:
                    return "Install";
                case CopernicusSessionStartLaunchType.Foreground:
                    return "Foreground";
                case CopernicusSessionStartLaunchType.PushNote:
                    return "PN";
                case CopernicusSessionStartLaunchType.LocalNote:
                    return "LN";
                default:
                    throw new ArgumentException("Cannot convert launch type to string");
            }
        }
    }
}
