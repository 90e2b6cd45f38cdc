/*
 * Replaces each cardSetCollectedCounter placeholder in a string with "owned/total" for the named
 * card set, using counts from PlayerCardsInfoProvider. Text outside the placeholders is copied
 * through unchanged.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using strange.extensions.injector.api;

namespace BravoNor.Inventory
{
    public class CardSetCollectedCounterPlaceholderReplacer : PlaceholderReplacer
    {
        /// <summary>
        /// The lazy group stops at the first closing brace, so "{cardSetCollectedCounter:Basic}"
        /// captures the key "Basic".
        /// </summary>
        private static readonly Regex CardSetProgressRegex = new Regex("{cardSetCollectedCounter:(.*?)}");

        [Inject]
        public PlayerCardsInfoProvider PlayerCardsInfoProvider
        {
            private get;
            set;
        }

        public string Replace(string inString)
        {
            MatchCollection matches = CardSetProgressRegex.Matches(inString);
            if (matches.Count == 0)
            {
                return inString;
            }

            var fullBuilder = new StringBuilder();
            int prevIndex = 0;
            for (int i = 0; i < matches.Count; i++)
            {
                Match match = matches[i];
                string key = match.Groups[1].Value;
                PlayerCardsSetInfo setInfo = this.PlayerCardsInfoProvider.GetInfoForSet(key);

                // Example: "Set {cardSetCollectedCounter:X} done" with 3 of 10 owned becomes "Set
                // 3/10 done". prevIndex marks the end of the previous match, so each gap between
                // placeholders is copied exactly once.
                fullBuilder.Append(inString.Substring(prevIndex, match.Index - prevIndex));
                fullBuilder.Append(setInfo.PlayableCardsOwnedInSet);
                fullBuilder.Append("/");
                fullBuilder.Append(setInfo.TotalNumberOfCardsInCompleteSet);

                prevIndex = match.Index + match.Length;
            }

            fullBuilder.Append(inString.Substring(prevIndex));

            return fullBuilder.ToString();
        }
    }
}
