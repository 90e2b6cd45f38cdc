/*
 * A ScriptableObject asset holding a serialized list of hero entries, each pairing a hero id and
 * faction with an icon sprite. It stores data only and performs no lookups itself.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.UI
{
    public class HeroCollectionIconMapping : ScriptableObject
    {
        public List<DeckHeaderHeroSelectionPanelHeroConfig> HeroConfigs = new List<DeckHeaderHeroSelectionPanelHeroConfig>();
    }

    [System.Serializable]
    public class DeckHeaderHeroSelectionPanelHeroConfig
    {
        public string HeroId;
        public FactionType FactionType;
        public Sprite Icon;
    }
}
