using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// What a player enters a game with: who they are, their hero, deck and superpowers, and the
    /// game parameters set for them.
    /// </summary>
    public class PlayerInitializationData
    {
        public string PlayerId;
        public string HeroId;
        public string HeroAssetId;
        public FactionType Faction;
        public PlayerParameters Parameters;
        public readonly List<int> DeckList = new List<int>();
        public readonly List<int> SuperpowerCardList = new List<int>();
    }

    /// <summary>
    /// One card pool to fill: the cards, the pool and the player it belongs to.
    /// </summary>
    public class CardPoolInitializationData
    {
        public IList<int> CardGuids;
        public Engine.Components.OrderedCardPool CardPool;
        public PlayerInitializationData PlayerData;
        public Entity PlayerEntity;
    }
}
