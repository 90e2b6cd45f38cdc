/*
 * Reports an exception or failed assertion raised during PvP play or matchmaking to the analytics
 * client as one crash row. StartListening subscribes to both the AppDomain unhandled-exception
 * event and Unity's log callback. Both paths lead to HandleException. That method unsubscribes
 * from both events before posting, so each StartListening call yields at most one report. The
 * posted row holds the shared base fields for the error table plus the matchmaking ticket, the
 * message, the stack trace and the log type, with newlines replaced by "<br>".
 */
using System;
using System.Collections;
using LanroNix.Utilities;
using BravoNor.Application;
using BravoNor.CopernicusEvents;
using BravoNor.Game;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;
using UnityEngine;

namespace BravoNor.Common
{
    public class CopernicusCrashPoster
    {
        /// <summary>
        /// These keys must differ from the keys the base payload builder adds for the error table,
        /// because Hashtable.Add throws on a duplicate key.
        /// </summary>
        public const string MATCHID_KEY = "MatchID";
        public const string DESCRIPTION_KEY = "Description";
        public const string STACKTRACE_KEY = "Stacktrace";

        public const string LOGTYPE_KEY = "Type";

        [Inject] public CopernicusClient CopernicusClient { private get; set; }
        [Inject] public MatchType MatchType { private get; set; }
        [Inject] public PvpModel PvpModel { private get; set; }
        [Inject] public GameConfig GameConfig { private get; set; }
        [Inject] public PvpSamplingKeyProvider SamplingKeyProvider { private get; set; }
        [Inject] public ICopernicusBasePayloadBuilder CopernicusBasePayloadBuilder { private get; set; }

        /// <summary>
        /// Must be called again after a report, since HandleException removes both handlers.
        /// </summary>
        public void StartListening()
        {
            AppDomain.CurrentDomain.UnhandledException += OnUnresolvedException;
            UnityEngine.Application.logMessageReceived += OnLogCallback;
        }

        private void StopListening()
        {
            AppDomain.CurrentDomain.UnhandledException -= OnUnresolvedException;
            UnityEngine.Application.logMessageReceived -= OnLogCallback;
        }

        /// <summary>
        /// Only Exception objects are reported. Any other ExceptionObject, or null args, is
        /// ignored. Source and Message are joined by a newline, which later becomes "&lt;br&gt;".
        /// </summary>
        private void OnUnresolvedException(object sender, UnhandledExceptionEventArgs args)
        {
            if (IsInPvpFlow())
            {
                if (args != null && args.ExceptionObject is Exception)
                {
                    Exception exception = (Exception)args.ExceptionObject;
                    HandleException(exception.Source + "\n" + exception.Message, exception.StackTrace, LogType.Exception);
                }
            }
        }

        /// <summary>
        /// Only Assert and Exception log types are forwarded. Error, Warning and Log messages are
        /// ignored even during PvP.
        /// </summary>
        private void OnLogCallback(string logString, string stackTrace, LogType type)
        {
            if (IsInPvpFlow())
            {
                if (type == LogType.Assert || type == LogType.Exception)
                {
                    HandleException(logString, stackTrace, type);
                }
            }
        }

        /// <summary>
        /// Unsubscribing first means anything logged or thrown while the row is posted cannot
        /// trigger a second report.
        /// </summary>
        private void HandleException(string logString, string stackTrace, LogType logType)
        {
            StopListening();
            PostCrashData(MakeStringCopernicusSafe(logString), MakeStringCopernicusSafe(stackTrace), logType);
        }

        /// <summary>
        /// For example, "Source\nMessage" becomes "Source&lt;br&gt;Message". Other line-break
        /// characters such as "\r" are left as they are.
        /// </summary>
        private string MakeStringCopernicusSafe(string unsafeString)
        {
            string convertedString = unsafeString.Replace("\n", "<br>");

            return convertedString;
        }

        private void PostCrashData(string logString, string stackTrace, LogType logType)
        {
            // The base payload builder maps the error table to no extra fields, so the table
            // starts with only Environment, SessionID and PlayerID.
            Hashtable metricsTable = CopernicusBasePayloadBuilder.BuildBasePayloadForTable(CopernicusTables.HockeyAppErrors);

            metricsTable.Add(MATCHID_KEY, PvpModel.MatchmakingTicket);
            metricsTable.Add(DESCRIPTION_KEY, logString);
            metricsTable.Add(STACKTRACE_KEY, stackTrace);
            metricsTable.Add(LOGTYPE_KEY, logType.ToString());

            CopernicusClient.SendMetric(CopernicusTables.HockeyAppErrors, metricsTable, SamplingKeyProvider);
        }

        /// <summary>
        /// Matchmaking counts even when no game is running, so errors raised while searching for a
        /// match are reported too.
        /// </summary>
        private bool IsInPvpFlow()
        {
            return IsPvpGameInProgress() || PvpModel.IsCurrentlyMatchmaking;
        }

        private bool IsPvpGameInProgress()
        {
            return MatchType.IsPvp() && GameConfig.IsGameInProgress;
        }
    }
}
