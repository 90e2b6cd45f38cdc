/*
 * Cleans a batch of deck deltas in place before it is sent. A deletion delta has an id, no cards,
 * and no hero, name or theme. Four passes run in order. First, every other delta for an id that
 * has a deletion delta is dropped. Then deltas without an id are removed. Then only the last delta
 * per id is kept. Finally, card-less non-deletion deltas for decks absent from the local
 * collection are removed.
 */
using BravoNor.Engine.Data;
using System.Collections.Generic;

namespace BravoNor.Decks
{
    public class SyncDecksSanitizer : ISyncDecksSanitizer
    {
        [Inject]
        public DecksHolder DecksHolder { private get; set; }

        public void Sanitize(PlayerDeckCollection deckDeltas)
        {
            RemoveDeltasOfDeletedDecks(deckDeltas);
            RemoveInvalidDeltas(deckDeltas);
            RemoveRedundantDeckDeltas(deckDeltas);
            RemoveEmptyDeckDeltasThatDontHaveCorrespondingExistingDeck(deckDeltas);
        }

        private bool IsDeletionDelta(PlayerDeck deckDelta)
        {
            // Cards must be non-null, since Count is read before the other checks.
            return deckDelta.Cards.Count == 0
                   && deckDelta.HeroId == null
                   && deckDelta.Name == null
                   && deckDelta.Theme == null
                   && deckDelta.Id != null;
        }

        private void RemoveDeltasOfDeletedDecks(PlayerDeckCollection deckDeltas)
        {
            List<PlayerDeck> deletionDeltas = GetDeletionDeltas(deckDeltas);

            for (int i = 0; i < deletionDeltas.Count; i++)
            {
                // The reference check keeps the deletion delta itself while removing every other
                // delta with the same id, whether it comes before or after it.
                deckDeltas.Decks.RemoveAll(deckDelta => deckDelta.Id == deletionDeltas[i].Id && ReferenceEquals(deckDelta, deletionDeltas[i]) == false);
            }

        }

        private List<PlayerDeck> GetDeletionDeltas(PlayerDeckCollection deckDeltas)
        {
            List<PlayerDeck> deletionDeltas = new List<PlayerDeck>();
            for (int i = 0; i < deckDeltas.Decks.Count; i++)
            {
                if (IsDeletionDelta(deckDeltas.Decks[i]))
                {
                    deletionDeltas.Add(deckDeltas.Decks[i]);
                }
            }
            return deletionDeltas;
        }

        private void RemoveInvalidDeltas(PlayerDeckCollection deckDeltas)
        {
            // Removes deltas whose Id is null or empty.
            deckDeltas.Decks.RemoveAll(deckDelta => string.IsNullOrEmpty(deckDelta.Id));
        }

        /// <summary>
        /// For each id only the last delta in list order survives; e.g. [A1,B1,A2] becomes [B1,A2].
        /// </summary>
        private void RemoveRedundantDeckDeltas(PlayerDeckCollection deckDeltaCollection)
        {
            IEnumerable<string> uniqueDeltaIds = GetUniqueDeltaIds(deckDeltaCollection);

            foreach (var id in uniqueDeltaIds)
            {
                List<PlayerDeck> deckDeltasOfId = GetPlayerDeckDeltasOfId(id, deckDeltaCollection);
                if (deckDeltasOfId.Count > 0)
                {
                    // Taking the last entry out of the to-remove list is what lets it stay in the
                    // collection.
                    deckDeltasOfId.RemoveRange(deckDeltasOfId.Count - 1, 1);
                    deckDeltaCollection.Decks.RemoveAll(deckDelta => deckDeltasOfId.Contains(deckDelta));
                }
            }
        }

        private IEnumerable<string> GetUniqueDeltaIds(PlayerDeckCollection deckDeltas)
        {
            HashSet<string> ids = new HashSet<string>();
            for (int i = 0; i < deckDeltas.Decks.Count; i++)
            {
                ids.Add(deckDeltas.Decks[i].Id);
            }
            return ids;
        }

        private List<PlayerDeck> GetPlayerDeckDeltasOfId(string id, PlayerDeckCollection deckDeltas)
        {
            return deckDeltas.Decks.FindAll(deckDelta => deckDelta.Id == id);
        }

        private void RemoveEmptyDeckDeltasThatDontHaveCorrespondingExistingDeck(PlayerDeckCollection deckDeltas)
        {
            PlayerDeckCollection existingDecks = DecksHolder.GetLocalPlayerDecks();
            // Deletion deltas are excluded explicitly because they also have zero cards. A
            // card-less delta for a deck that the local collection does not hold is dropped.
            List<PlayerDeck> deltasToRemove = deckDeltas.Decks.FindAll(deckDelta => deckDelta.Cards.Count == 0 && IsDeletionDelta(deckDelta) == false
                                                                                    && ContainsDeckOfId(existingDecks, deckDelta.Id) == false);
            deckDeltas.Decks.RemoveAll(deckDelta => deltasToRemove.Contains(deckDelta));
        }

        private bool ContainsDeckOfId(PlayerDeckCollection deckCollection, string id)
        {
            // True when at least one deck in the collection has this id.
            return deckCollection.Decks.TrueForAll(deck => deck.Id != id) == false;
        }
    }
}
