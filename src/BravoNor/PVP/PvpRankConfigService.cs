/*
 * Loads the PvP tier list from the JSON asset "PvpRankConfig" under the folder this class returns,
 * wraps it in a PvpRankConfig and caches it. Every later call returns the same object.
 */
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Game;

namespace BravoNor.PVP
{
    public class PvpRankConfigService : JsonDataService<List<PvpTierConfig>>
    {
        private PvpRankConfig Config;
        
        public virtual PvpRankConfig GetConfig()
        {
            if (Config == null)
            {
                var data = GetData("PvpRankConfig");
                Config = new PvpRankConfig(data);
            }
            return Config;
        }

        protected override string GetRelativePath() { return "DataAssets/Pvp/"; }
    }
}
