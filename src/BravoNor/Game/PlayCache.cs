/*
 * Caches the current legal plays grouped by card id in pooled lists, plus the list of card ids
 * that have at least one play. CachePlays replaces everything: it returns every old play and list
 * to the InstanceManager pool, regroups the new plays, then rebuilds the playable card list from
 * the map keys.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Game
{
    public class PlayCache
    {
        [Inject]
        public InstanceManager Instances { private get; set; }

        private readonly Dictionary<int, PoolableList<Play>> PlayMap = new Dictionary<int, PoolableList<Play>>();
        private readonly List<int> PlayableCards = new List<int>();        

        public virtual List<int> GetPlayableCards() 
        {
            // Returns the cache's own list, not a copy, so a caller holding it sees it cleared and
            // refilled on the next CachePlays.
            return PlayableCards;
        }

        public virtual bool HasPlayableCards()
        {
            return PlayableCards.Count > 0;
        }

        public virtual void CachePlays(PoolableList<Play> plays)
        {
            ClearCache();
            AddPlaysToCache(plays);
            RefreshPlayableCardsList();
        }

        private void AddPlaysToCache(IEnumerable<Play> plays)
        {
            foreach (Play play in plays)
            {
                PoolableList<Play> playsForCard = GetOrAddPlaysForCard(play.CardId);
                playsForCard.Add(play);
            }
        }

        private void RefreshPlayableCardsList()
        {
            PlayableCards.Clear();
            foreach (int playableCard in PlayMap.Keys)
            {
                PlayableCards.Add(playableCard);
            }
        }

        public virtual List<Play> GetPlaysForCard(int cardId)
        {
            // Gives null for a card with no plays, which is why IsValidTarget checks for null.
            PlayMap.TryGetValue(cardId, out PoolableList<Play> result);
            return result;
        }

        private PoolableList<Play> GetOrAddPlaysForCard(int cardId)
        {
            PlayMap.TryGetValue(cardId, out PoolableList<Play> result);
            if (result == null)
            {
                // New lists come from the pool and go back to it in ClearCache, along with their
                // plays.
                result = Instances.Acquire<PoolableList<Play>>(true);
                PlayMap.Add(cardId, result);
            }
            return result;
        }

        private void ClearCache()
        {
            foreach (PoolableList<Play> listOfPlays in PlayMap.Values)
            {
                foreach (Play play in listOfPlays)
                {
                    // The cached Play objects are handed back to the pool here, so lists and plays
                    // obtained from GetPlaysForCard are no longer owned by the cache after the
                    // next CachePlays.
                    Instances.Return(play);
                }
                Instances.Return(listOfPlays);
            }
            PlayMap.Clear();
        }

        /// <summary>
        /// True if any cached play for the card lists the target. For example, plays for card 5
        /// with targets {10} and {12} accept 12 and reject 11.
        /// </summary>
        public bool IsValidTarget(int targetId, int cardId)
        {
            List<Play> plays = GetPlaysForCard(cardId);
            if (plays != null)
            {
                foreach (Play playEntry in plays)
                {
                    if (playEntry.Targets.Contains(targetId))
                        return true;
                }
            }

            return false;
        }
    }
}
