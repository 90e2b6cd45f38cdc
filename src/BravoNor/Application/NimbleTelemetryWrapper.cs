/*
 * Forwards telemetry to the bridge tracking component, which the constructor fetches directly
 * while the logger and clock are injected. LogEvent sends events as given. LogCustomEvent adds the
 * type, name and a UTC timestamp to the parameters and sends them all under one fixed event type.
 * Both methods write a debug line on the NIM_EVT channel before sending.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;

namespace BravoNor.Application
{
    public class NimbleTelemetryWrapper : NimbleTelemetry
    {
        private readonly NimbleBridge_Tracking NimbleBridgeTracking;
        
        public NimbleTelemetryWrapper()
        {
            NimbleBridgeTracking = NimbleBridge_Tracking.GetComponent();
        }
        
        [Inject]
        public BravoNor.Multiplayer.Networking.DateTimeFactory DateTimeFactory { private get; set; }
        
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }
        
        public void SetEnabled(Boolean enabled)
        {
            NimbleBridgeTracking.SetEnabled(enabled);
        }
        
        /// <summary>
        /// Formats the injected clock's UTC time as yyyyMMdd_HHmmss with a 24-hour clock, so a time
        /// of 09:05:07 produces a string ending in _090507.
        /// </summary>
        private string GetTimestamp()
        {
            var now = DateTimeFactory.UtcNow();
            var formattedDate = now.ToString("yyyyMMdd_HHmmss");
            return formattedDate;
        }

        public void LogEvent(string type, Dictionary<string, string> parameters)
        {
            // The message is built inside a lambda, so formatting the dictionary is left to the
            // logger rather than done on every call.
            ChannelLogger.LogDebug("NIM_EVT", () =>
                $"NimbleTelemetry.LogEvent eventType: {type}, " +
                $"parameters: {DictionaryUtilities.ToDebugString(parameters)}");
            NimbleBridgeTracking.LogEvent(type, parameters);
        }

        public void LogCustomEvent(string type, string eventName, Dictionary<string, string> parameters)
        {
            // Writes into the caller's dictionary, overwriting any existing eventType, eventName
            // or timestamp entries, and the caller still sees these keys after the call.
            parameters["eventType"] = type;
            parameters["eventName"] = eventName;
            parameters["timestamp"] = GetTimestamp();
            ChannelLogger.LogDebug("NIM_EVT", () =>
                $"NimbleTelemetry.LogCustomEvent type: {type}, " +
                $"eventName: {eventName}, " +
                $"parameters: {DictionaryUtilities.ToDebugString(parameters)}");
            NimbleBridgeTracking.LogEvent("SYNERGYTRACKING::CUSTOM", parameters);
        }

        public void AddCustomSessionValue(string key, string value)
        {
            NimbleBridgeTracking.AddCustomSessionValue(key, value);
        }
    }
}
