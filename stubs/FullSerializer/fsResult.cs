// Stands in for FullSerializer's fsResult: success or failure of a step, with its messages.
using System;
using System.Collections.Generic;

namespace FullSerializer
{
    public struct fsResult
    {
        private bool _failed;
        private List<string> _messages;

        public static readonly fsResult Success = new fsResult();

        public static fsResult Fail(string message)
        {
            return new fsResult { _failed = true, _messages = new List<string> { message } };
        }

        public bool Failed { get { return _failed; } }
        public bool Succeeded { get { return !_failed; } }

        public IEnumerable<string> RawMessages { get { return _messages ?? new List<string>(); } }
        public string FormattedMessages { get { return string.Join(",\n", RawMessages); } }

        /// <summary>
        /// Keeps the failure of either side and the messages of both.
        /// </summary>
        public fsResult AddMessages(fsResult other)
        {
            var messages = new List<string>(RawMessages);
            messages.AddRange(other.RawMessages);
            return new fsResult { _failed = _failed || other._failed, _messages = messages };
        }

        public static fsResult operator +(fsResult a, fsResult b)
        {
            return a.AddMessages(b);
        }

        public fsResult AssertSuccess()
        {
            if (Failed) throw new Exception(FormattedMessages);
            return this;
        }
    }
}
