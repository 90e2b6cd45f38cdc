using System;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Tests.Common
{
    // The exceptions the program logs (the engine's log) while this is open, for a test's check
    // that a job ran without one.
    internal sealed class LoggedExceptions : IDisposable
    {
        public readonly List<string> All = new List<string>();

        public LoggedExceptions()
        {
            UnityEngine.Application.logMessageReceived += Record;
        }

        private void Record(string condition, string stackTrace, LogType type)
        {
            if (type == LogType.Exception) All.Add(condition + "\n" + stackTrace);
        }

        public void Dispose()
        {
            UnityEngine.Application.logMessageReceived -= Record;
        }
    }
}
