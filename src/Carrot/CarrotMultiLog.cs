/*
 * Adds channel-tagged logging on top of CarrotLogDataBase. CarrotMultiChannelLogData records a
 * format the first time each channel appears. It colors an entry by its channel when that channel
 * has a color, falls back to verbosity colors otherwise, and reports the known channels for
 * filtering. CarrotMultiLog is a singleton component that owns one such data set, registered as
 * "Carrot Log". Its static Log, Warn and Error methods are compiled in or out according to
 * log-level symbols.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using Carrot;
using BravoNor.Utilities;
using Debug = UnityEngine.Debug;

namespace Carrot
{
    public class CarrotMultiLogEntry : CarrotLogEntry
    {
        public string Channel {get; set;}

        public override bool MatchesChannel(string channel)
        {
            // A null or empty filter matches every entry; otherwise the channel must be exactly
            // equal.
            return string.IsNullOrEmpty(channel) || Channel == channel;
        }
    }

    public class CarrotLogChannelFormat
    {
        /// <summary>
        /// Null means the channel has no color of its own, so FormatLogEntry falls back to the
        /// verbosity colors.
        /// </summary>
        public Color? DrawColor;

        public CarrotLogChannelFormat()
        {
            DrawColor = null;
        }

        public CarrotLogChannelFormat(Color color)
        {
            DrawColor = color;
        }
    }

    [System.Serializable]
    public class CarrotMultiChannelLogData : CarrotLogDataBase<CarrotMultiLogEntry>
    {
        public Dictionary<string, CarrotLogChannelFormat> ChannelFormats = new Dictionary<string, CarrotLogChannelFormat>();

        protected void Reset()
        {
            MaxEntryLimit = 300;
        }

        /// <summary>
        /// Registers a default format for each new channel, so the dictionary lookup in
        /// FormatLogEntry finds a key for every entry added through Add. A null Channel makes
        /// ContainsKey throw after the entry has already been stored.
        /// </summary>
        protected override void OnPostAdd(CarrotMultiLogEntry entry)
        {
            base.OnPostAdd(entry);
            if (!ChannelFormats.ContainsKey(entry.Channel))
            {
                ChannelFormats.Add(entry.Channel, new CarrotLogChannelFormat());
            }
        }

        /// <summary>
        /// Adds or replaces a channel's format, even before that channel has any entries; such a
        /// channel then also appears in Channels().
        /// </summary>
        public void SetFormat(string channel, CarrotLogChannelFormat format)
        {
            ChannelFormats[channel] = format;
        }

        public override string FormatLogEntry(CarrotMultiLogEntry entry)
        {
            // The indexer throws if the channel has no format; OnPostAdd or SetFormat is what
            // creates the key.
            CarrotLogChannelFormat format = ChannelFormats[entry.Channel];

            if (format.DrawColor != null)
            {
                // A channel color overrides the verbosity color. For example, red becomes
                // "FF0000", producing "<color=#FF0000>text</color>".
                return String.Format("<color=#{0}>{1}</color>", ColorUtility.ToHtmlStringRGB(format.DrawColor.Value), entry.Text);
            }

            return base.FormatLogEntry(entry);
        }

        public override bool HasChannels()
        {
            // Becomes true as soon as any channel has been seen through Add or given a format
            // through SetFormat.
            return ChannelFormats.Count > 0;
        }

        public override List<string> Channels()
        {
            return new List<string>(ChannelFormats.Keys);
        }
    }

    [AddComponentMenu("IxlaRia/Carrot Multi Log")]
    public class CarrotMultiLog : SpawningSingletonMonoBehaviour<CarrotMultiLog>
    {
        /// <summary>
        /// A method marked with several Conditional attributes is kept if any of the listed symbols
        /// is defined. The DEBUG symbol keeps Log, Warn and Error, the WARN symbol keeps Warn and
        /// Error, and the ERROR symbol keeps only Error.
        /// </summary>
        public const string LOGLEVEL_DEBUG_SYMBOL = "IXLARIA_LOGLEVEL_DEBUG";
        public const string LOGLEVEL_WARN_SYMBOL = "IXLARIA_LOGLEVEL_WARN";
        public const string LOGLEVEL_ERROR_SYMBOL = "IXLARIA_LOGLEVEL_ERROR";

        private CarrotMultiChannelLogData Data = new CarrotMultiChannelLogData();

        private void Start() 
        {
            Data.Name = "Carrot Log";
            Data.Attach();
        }

        protected override void OnDestroy() 
        {
            Data.Detach();
        }

        public void SetFormat(string channel, CarrotLogChannelFormat format)
        {
            Data.SetFormat(channel, format);
        }

        /// <summary>
        /// Goes through Data.Add(T), which drops the entry outside debug builds and does not trim
        /// to MaxEntryLimit.
        /// </summary>
        public void Add(string message, string channel, CarrotLogVerbosity verbosity)
        {
            CarrotMultiLogEntry multiLogEntry = new CarrotMultiLogEntry();
            multiLogEntry.Channel = channel;
            multiLogEntry.Text = message;
            multiLogEntry.Verbosity = verbosity;
            Data.Add(multiLogEntry);
        }

        /// <summary>
        /// Calls compile away unless IXLARIA_LOGLEVEL_DEBUG is defined.
        /// </summary>
        [Conditional(LOGLEVEL_DEBUG_SYMBOL)]
        public static void Log (string message, string channel)
        {
            var instance = SpawningSingletonMonoBehaviour<CarrotMultiLog>.Instance;
            // Log records at Verbose level, which the base formatter leaves uncolored.
            instance.Add(message, channel, CarrotLogVerbosity.Verbose);
        }

        [Conditional(LOGLEVEL_DEBUG_SYMBOL)]
        [Conditional(LOGLEVEL_WARN_SYMBOL)]
        public static void Warn (string message, string channel)
        {
            var instance = SpawningSingletonMonoBehaviour<CarrotMultiLog>.Instance;
            instance.Add(message, channel, CarrotLogVerbosity.Warn);
        }

        [Conditional(LOGLEVEL_DEBUG_SYMBOL)]
        [Conditional(LOGLEVEL_WARN_SYMBOL)]
        [Conditional(LOGLEVEL_ERROR_SYMBOL)]
        public static void Error (string message, string channel)
        {   
            var instance = SpawningSingletonMonoBehaviour<CarrotMultiLog>.Instance;
            instance.Add(message, channel, CarrotLogVerbosity.Error);
        }
    }
}
