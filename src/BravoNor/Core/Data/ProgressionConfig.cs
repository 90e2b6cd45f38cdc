/*
 * Progression data: an id, lists of node ids and representation types, hero id, map prefab name,
 * next progression and title key.
 */
using System.Collections.Generic;

namespace BravoNor.Core.Data
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ProgressionConfig
    {
        /// <summary>
        /// Starts at -1 until set. The string fields default to empty, but NextProgression stays
        /// null unless assigned.
        /// </summary>
        public int Id = -1;
        public readonly List<string> NodeIds = new List<string>();

        public readonly List<string> RepresentationTypes = new List<string>();

        public string HeroId = string.Empty;
        public string MapPrefabName = string.Empty;
        public string NextProgression;

        public string TitleKey = string.Empty;
    }
}
