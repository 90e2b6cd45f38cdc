/*
 * Debug screen that catches the first unhandled exception, or exception or assert log message,
 * then freezes the game and shows a report. StartListening stores the build-info and identity
 * providers and subscribes to AppDomain unhandled exceptions and Unity's log callback.
 * HandleException unsubscribes first, writes the build version, identity, message and formatted
 * stack trace into ErrorMessage, tags the view for automation and activates the UI with time scale
 * zero. StartListening must run before an error arrives, so the providers are set when the report
 * is built.
 */
using System;
using UnityEngine;
using strange.extensions.mediation.impl;
using TMPro;
using BravoNor.Multiplayer.Config;
using BravoNor.Identity;

namespace BravoNor.Common
{
    public class DebugGlobalExceptionHandlerView : View
    {
        public TextMeshProUGUI ErrorMessage;
        public AutomationFindable AutomationFindable;
        public GameObject ExceptionHandlerUI;

        public BuildInfoProvider BuildInfoProvider;
        public IdentityProvider IdentityProvider;

        public void StartListening (BuildInfoProvider buildInfoProvider, IdentityProvider identityProvider)
        {
            BuildInfoProvider = buildInfoProvider;
            IdentityProvider = identityProvider;
            AddListeners();
        }

        void AddListeners()
        {
            AppDomain.CurrentDomain.UnhandledException += OnHandleUnresolvedException;
            UnityEngine.Application.logMessageReceived += OnHandleLogCallback;
        }

        void RemoveListeners()
        {
            AppDomain.CurrentDomain.UnhandledException -= OnHandleUnresolvedException;
            UnityEngine.Application.logMessageReceived -= OnHandleLogCallback;
        }

        void OnHandleUnresolvedException (object sender, UnhandledExceptionEventArgs args)
        {
            // An ExceptionObject that is not an Exception produces no report.
            if (null != args && args.ExceptionObject is Exception)
            {
                var exception = (Exception)args.ExceptionObject;
                HandleException(exception.Source + "\n" + exception.Message, exception.StackTrace);
            }
        }

        void OnHandleLogCallback(string logString, string stackTrace, LogType type)
        {
            // Only Exception and Assert entries are reported. Errors, warnings and plain logs are
            // ignored.
            if (type == LogType.Exception ||
                type == LogType.Assert)
            {
                HandleException(logString, stackTrace);
            }
        }

        void HandleException(string logString, string stackTrace)
        {
            // Unsubscribing first means only the first failure is shown. Later ones do not replace
            // the report.
            RemoveListeners();
            Debug.Log(logString + stackTrace);

            
            string version = BuildInfoProvider.GetBuildVersion();
            // If there is no identity yet, the report shows "NO_IDENTITY" instead.
            var identity = IdentityProvider.HasIdentity()
                ? IdentityProvider.GetIdentity()
                : "NO_IDENTITY";

            SetErrorMessage(logString, stackTrace, version, identity);
            AutomationFindable.AutomationId = "DebugGlobalExceptionHandlerView";

            Show();
        }

        void SetErrorMessage(string logString, string stackTrace, string buildVersion, string identity)
        {
            // Produces "Build: <version>\nUserID: <identity>\n<message>\n---------\n<trace>", with
            // every trace line adorned.
            var exceptionMessage = string.Format("Build: {0}\nUserID: {1}\n{2}\n---------\n{3}", buildVersion, identity, logString, AdornStackTrace(stackTrace));
            ErrorMessage.text = exceptionMessage;
        }

        string AdornStackTrace(string stackTrace)
        {
            // Prefixes every line with a dash and a nobr-wrapped space. For example, "a\nb"
            // becomes "-<nobr> </nobr>a\n-<nobr> </nobr>b".
            stackTrace = "-<nobr> </nobr>" + stackTrace.Replace("\n", "\n-<nobr> </nobr>");
            return stackTrace;
        }

        void Show()
        {
            // A time scale of zero stops scaled time for the whole game while the report is up.
            // Unscaled time still runs.
            Time.timeScale = 0f;
            ExceptionHandlerUI.SetActive(true);
        }
    }
}
