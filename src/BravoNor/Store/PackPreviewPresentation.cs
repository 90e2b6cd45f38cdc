/*
 * Describes a pack preview as an ordered list of groups, each with header label keys, the heroes
 * and cards it shows, and a guaranteed flag.
 */
using System.Collections.Generic;

namespace BravoNor.Store
{
    public class PackPreviewPresentation
    {
        public class PreviewGroup
        {
            public string LeftHeaderLabel;
            public string CenterHeaderLabel;
            public string RightHeaderLabel;
            public HeroesAndOrCards Contents;
            public bool GuaranteedGroup;
        }

        public readonly List<PreviewGroup> Groups = new List<PreviewGroup>();
    }
}
