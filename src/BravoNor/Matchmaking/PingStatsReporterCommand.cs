/*
 * Command that reports ping statistics to the PvP match progress table, together with the device's
 * connection type.
 */
using BravoNor.Application;
using BravoNor.NetworkRequest;
using BravoNor.Common;
using BravoNor.Matchmaking;
using UnityEngine;
using BravoNor.CopernicusEvents;
using System.Collections;

namespace BravoNor.Matchmaking {
    public class PingStatsReporterCommand : HeroesCommand {
        const string CONNECTIONTYPE_KEY = "ConnectionType";
        const string WIRELESS = "Wireless";
        const string CELLULAR = "Cellular";

        [Inject]
        public CopernicusDataMergerAndSender MergerSender { private get; set; }

        [Inject]
        public PingStats Stats { private get; set; }

        [Inject]
        public NimbleNetwork Network { private get; set; }

        public override void Execute () {
            var connectionType = GetNetworkTypeAsString ();
            Hashtable networkStats;
            var statsToSend = new Hashtable {
                { CONNECTIONTYPE_KEY, connectionType }
            };
            networkStats = statsToSend;
            // Both the injected ping table and the connection-type entry go into networkStats, and
            // that merged table is what gets sent.
            HashtableMerger.Merge (Stats.Stats, networkStats);
            MergerSender.Send (CopernicusTables.PvP_Match_Progress, networkStats);
        }

        /// <summary>
        /// Any state that is not Wi-Fi, including no connection at all, is reported as Cellular.
        /// </summary>
        private string GetNetworkTypeAsString () {
            if (Network.IsNetworkWifi ()) {
                return WIRELESS;
            }

            return CELLULAR;
        }
    }
}
