/*
 * Holds a set of hero IDs and a map from card ID to count, with two ways to merge in another
 * instance. Increment adds card counts together, while Include records only cards not yet present,
 * each with a count of 1, and leaves existing counts alone. Both merges union the hero sets, so a
 * hero never appears twice. Empty is true only when both collections are empty, and ToString
 * builds a readable listing.
 */
using System.Collections.Generic;
using System.Text;

namespace BravoNor.Store
{
    public class HeroesAndOrCards
    {
        public HashSet<string> HeroIds = new HashSet<string>();

        // CardId -> certain number of that type
        public Dictionary<int, int> CardIds = new Dictionary<int, int>();

        /// <summary>
        /// Example: this {5:2} merged with other {5:1, 7:3} becomes {5:3, 7:3}.
        /// </summary>
        public void Increment(HeroesAndOrCards other)
        {
            HeroIds.UnionWith(other.HeroIds);
            foreach (var otherPair in other.CardIds)
            {
                if (CardIds.ContainsKey(otherPair.Key))
                {
                    CardIds[otherPair.Key] += otherPair.Value;
                }
                else
                {
                    CardIds[otherPair.Key] = otherPair.Value;
                }
            }
        }

        /// <summary>
        /// Example: this {5:2} merged with other {5:4, 7:3} becomes {5:2, 7:1}, because the other
        /// instance's counts are ignored.
        /// </summary>
        public void Include(HeroesAndOrCards other)
        {
            HeroIds.UnionWith(other.HeroIds);
            foreach (KeyValuePair<int, int> otherPair in other.CardIds)
            {
                if (!CardIds.ContainsKey(otherPair.Key))
                {
                    CardIds[otherPair.Key] = 1;
                }
            }
        }

        public bool Empty()
        {
            return HeroIds.Count == 0 && CardIds.Count == 0;
        }

        public override string ToString()
        {
            // An empty collection contributes an empty part, so an instance with no heroes and no
            // cards prints "{, }".
            return "{" + GenerateHeroContentsString() + ", " + GenerateCardContentsString() + "}";
        }

        private string GenerateCardContentsString()
        {
            if (CardIds.Count == 0)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();

            sb.Append("Cards: ");
            foreach (var cardId in CardIds)
            {
                // Each entry prints as a KeyValuePair, for example "[5, 2], ", and the final comma
                // and space are left in place.
                sb.AppendFormat("{0}, ", cardId);
            }

            return sb.ToString();
        }

        private string GenerateHeroContentsString()
        {
            if (HeroIds.Count == 0)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();

            sb.Append("Heroes: ");
            foreach (string heroId in HeroIds)
            {
                sb.AppendFormat("{0}, ", heroId);
            }

            return sb.ToString();
        }
    }
}
