/*
 * Adds Draper entries to the debug menu. One is a list showing each current attribute as "key :
 * value", and the other is a toggle backed by DebugConfig.DraperClientTestAttribute.
 */
namespace BravoNor.Utilities {
    using BravoNor.Cheats;
    using BravoNor.Draper;
    using System.Collections.Generic;

    public class DraperDebugEntrySetBuilder : DebugEntrySetBuilder {
        [Inject]
        public DebugConfig DebugConfig { private get; set; }

        [Inject]
        public DraperAttributesBuilderInterface DraperAttributesBuilder { private get; set; }

        public void AddEntries(DebugMenuEntrySet entrySet) {
            // Passes the method itself rather than its result, so attributes are rebuilt from the
            // providers whenever the list is requested.
            entrySet.AddDetailListEntry("Draper/Attributes", GetDraperAttributeList);
            entrySet.AddToggleEntry("Draper/ClientTest attribute", DebugConfig.DraperClientTestAttribute, (bool updatedValue) => {
                DebugConfig.DraperClientTestAttribute = updatedValue;
            });
        }

        public IList<string> GetDraperAttributeList() {
            // Keyed by the combined string, so entries come out sorted by attribute name first.
            SortedList<string, string> list = new SortedList<string, string>();

            Dictionary<string, string> attributeDictionary = DraperAttributesBuilder.BuildCurrentAttributes();
            foreach(KeyValuePair<string, string> pair in attributeDictionary) {
                string combinedString = string.Format("{0} : {1}", pair.Key, pair.Value);
                list.Add(combinedString, combinedString);
            }
            return list.Values;
        }
    }
}
