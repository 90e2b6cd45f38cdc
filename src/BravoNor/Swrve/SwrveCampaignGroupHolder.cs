using System.Collections.Generic;

namespace BravoNor.Swrve
{
    /// <summary>
    /// The campaigns (A/B test groups) the user was last found in.
    /// </summary>
    public class SwrveCampaignGroupHolder
    {
        private readonly List<string> Groups = new List<string>();

        public void SetGroups(IEnumerable<string> campaignIds)
        {
            Groups.Clear();
            Groups.AddRange(campaignIds);
        }

        /// <summary>
        /// The ids joined with commas, empty when there are none.
        /// </summary>
        public string GetGroupsForDraper()
        {
            return string.Join(",", Groups.ToArray());
        }
    }
}
