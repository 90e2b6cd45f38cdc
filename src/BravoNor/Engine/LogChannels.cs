/*
 * Defines log channel names as public string constants and lists them through reflection. Several
 * constants hold values that differ from their field names, such as NETWORK holding "NET", so
 * callers should use the constants instead of typing the names.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BravoNor.Engine {
    public abstract class LogChannels {
        public const string ADS = "ADS";
        public const string AI = "AI";
        public const string ASSET_TASK = "ASSET_TASK";
        public const string AUDIO = "AUDIO";
        public const string AUTODECKBUILDER = "DECKBUILDER";
        /// <summary>
        /// Unlike the other channel names, this value contains a space.
        /// </summary>
        public const string AUTODECKBUILDERSUPERVERBOSE = "DECKBUILDER SUPERVERBOSE";
        public const string DAILY_BATTLE = "DAILY_BATTLE";
        public const string CATALOG = "CATALOG";
        public const string COMMANDS = "COMMANDS";
        public const string CRAFTING = "CRAFTING";
        public const string DECK_EDITOR = "DECK_EDITOR";
        public const string DOWNLOADS = "DOWNLOADS";
        public const string DRAPER = "DRAPER";
        public const string EDITOR = "EDITOR";
        public const string FTUEASSETS = "FTUEASSETS";
        public const string GAME = "GAME";
        public const string HISTORY_LOGGING = "HISTORY_LOGGING";
        public const string ID = "ID";
        public const string INV = "INV";
        public const string LOC = "LOC";
        public const string LOCAL_NOTES = "LOCAL_NOTES";
        public const string METRICS = "METRICS";
        public const string MTX = "MTX";
        public const string NETWORK = "NET";
        public const string NIMBLE_EVENTS = "NIM_EVT";
        public const string NONE = "";
        public const string NOTIFICATIONS = "NOTES";
        public const string OFFERS = "OFFERS";
        public const string ORIGIN = "ORIGIN";
        public const string PERFORMANCE = "PERFORMANCE";
        public const string PERSISTENCE = "PERSISTENCE";
        public const string PVE = "PVE";
        public const string PVP = "PVP";
        public const string QUESTS = "QUESTS";
        public const string RECORDS = "RECS";
        public const string RESOURCE_LOADING = "RESOURCE_LOADING";
        public const string RESOURCE_PROFILING = "RESOURCE_PROFILING";
        public const string SCHEDULED_EVENTS = "SCHEDULED_EVENTS";
        public const string SCREEN_LOADER = "SCREEN_LOADER";
        public const string SOCIAL = "SOCIAL";
        public const string STARTUP = "STARTUP";
        public const string TESLA = "TESLA";
        public const string TURN_TIMERS = "TURN_TIMERS";

        /// <summary>
        /// Gets all LogChannels defined in this class.
        /// </summary>
        public static List<string> GetAllChannelNames()
        {
            // Const fields count as static fields for reflection, so each constant above is found.
            // GetRawConstantValue works only on constants, so a public static string field that is
            // not const would make this throw. Constants declared in a subclass are not listed,
            // because the lookup is on LogChannels itself and FlattenHierarchy only brings in
            // members from base types. Order follows what reflection returns, which is not
            // guaranteed to be declaration order.
            return typeof(LogChannels)
                .GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy)
                .Where((f) => { return f.FieldType == typeof(string); })
                .ToList()
                .ConvertAll((f) => { return f.GetRawConstantValue().ToString(); });
        }
    }
}
