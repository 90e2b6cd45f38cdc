/*
 * ScriptableObject asset that maps hero ids to store offer ids. FindOfferForHero scans the list in
 * order and returns the first matching offer, so with duplicates the first entry wins. When there
 * is no match, it returns an empty string.
 */
namespace BravoNor.Store
{
    using UnityEngine;
    using System.Collections.Generic;

    public class HeroInspectionStoreMappingAsset : ScriptableObject
    {
        [System.Serializable]
        public class HeroMapping
        {
            public string HeroId;
            public string OfferId;
        }

        public List<HeroMapping> Mapping;

        public string FindOfferForHero(string heroId)
        {
            foreach(var heroMapping in Mapping)
            {
                if (heroMapping.HeroId == heroId)
                {
                    return heroMapping.OfferId;
                }
            }

            return string.Empty;
        }
    }
}
