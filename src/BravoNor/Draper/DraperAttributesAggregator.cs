/*
 * Combines the attribute dictionaries of a list of providers into one. Providers are registered
 * through AddProvider. Each GetAttributes call asks every provider afresh, in the order added, and
 * copies their pairs into a new dictionary, so nothing is cached here.
 */
using System.Collections.Generic;

namespace BravoNor.Draper {
    public class DraperAttributesAggregator : DraperAttributesAggregatorInterface {
        private readonly List<DraperAttributesProviderInterface> Providers;

        public DraperAttributesAggregator() {
            Providers = new List<DraperAttributesProviderInterface>();
        }

        public void AddProvider(DraperAttributesProviderInterface draperAttributesProvider) {
            Providers.Add(draperAttributesProvider);
        }

        /// <summary>
        /// Every provider is queried before merging. With no providers the result is an empty
        /// dictionary, and a provider returning null makes the merge throw a
        /// NullReferenceException.
        /// </summary>
        public Dictionary<string, string> GetAttributes() {
           var attributeSets = new Dictionary<string, string>[Providers.Count];
            for (int ii = 0; ii < Providers.Count; ++ii) {
                attributeSets[ii] = Providers[ii].GetAttributes();
            }

            return MergeDictionaries(attributeSets);
        }

        private Dictionary<string, string> MergeDictionaries(params Dictionary<string, string>[] sourceDictionaries) {
            Dictionary<string, string> mergedDictionary = new Dictionary<string, string>();
            foreach (Dictionary<string, string> dictionary in sourceDictionaries) {
                foreach (KeyValuePair<string,string> pair in dictionary) {
                    // Uses Add rather than the indexer, so a key produced by two providers throws
                    // ArgumentException instead of overwriting. For example, two providers both
                    // returning "uuid" make the whole call fail.
                    mergedDictionary.Add(pair.Key, pair.Value);
                }
            }
            return mergedDictionary;
        }
    }
}
