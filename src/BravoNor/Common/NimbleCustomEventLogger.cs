/*
 * Logs a numbered custom telemetry event. The ordered parameters are turned into paired key
 * entries, written to the verbose METRICS log channel, and then passed with the event number as a
 * string to the telemetry service.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;

namespace BravoNor.Common
{
    public class NimbleCustomEventLogger : NimbleCustomEventLoggerInterface
    {
        /// <summary>
        /// Written as the type entry for every parameter slot.
        /// </summary>
        private const string CUSTOM_NIMBLE_KEY_TYPE_VALUE = "15";

        [Inject]
        public NimbleTelemetry NimbleTelemetry { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public void LogEvent(int eventNumber, string eventName, params string[] orderedParameters)
        {
            // Built before logging, so the verbose log shows exactly the dictionary sent.
            Dictionary<string, string> nimbleParameters = BuildNimbleParameterData(orderedParameters);
            LogVerboseEventDetailsToChannelLogger(eventNumber, eventName, nimbleParameters);
            NimbleTelemetry.LogCustomEvent(eventNumber.ToString(), eventName, nimbleParameters);
        }

        private void LogVerboseEventDetailsToChannelLogger(int eventNumber, string eventName, Dictionary<string, string> parameters)
        {
            string eventParameters = parameters.ToDebugString();
            string logMessage = string.Format("Logging Nimble event. Event Number: {0}, Event Name: {1}, Parameters: {2}", eventNumber, eventName, eventParameters);
            ChannelLogger.LogVerbose("METRICS", logMessage);
        }

        private Dictionary<string, string> BuildNimbleParameterData(string[] orderedParameters)
        {
            var parametersDictionary = new Dictionary<string, string>();
            // Slots are numbered from 1. Parameters "a" and null give keyType01 "15", keyValue01
            // "a", keyType02 "15" and keyValue02 "". No parameters give an empty dictionary.
            for (int i = 0; i < orderedParameters.Length; i++)
            {
                // add prefix and suffix keys to fit Nimble's custom event
                // key parameter values format
                string paramKeyIndex = string.Format("keyType{0:D2}", i + 1);
                // D2 pads to at least two digits, so slot 10 is "10" and slot 100 is "100".
                string paramValueIndex = string.Format("keyValue{0:D2}", i + 1);

                parametersDictionary.Add(paramKeyIndex, CUSTOM_NIMBLE_KEY_TYPE_VALUE);
                parametersDictionary.Add(paramValueIndex, orderedParameters[i] ?? string.Empty);   // handle null Strings, replacing them with empty Strings
            }

            return parametersDictionary;
        }
    }
}
