/*
 * Scriptable asset that describes a progression through its nodes, representations, map prefab
 * name, title key and next progression. ToConfig converts it into a ProgressionConfig.
 */
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
	public class ProgressionAsset : ScriptableObject, ProgressionDataConverter
    {
		public int Id = -1;
		public string TitleKey = string.Empty;
		public List<NodeEntry> Nodes = new List<NodeEntry>();
        public List<RepresentationEntry> Representations = new List<RepresentationEntry>(); 
        public ProgressionAsset NextProgression;

		[ReferenceToPrefab]
		public string MapPrefabName = string.Empty;

        public ProgressionConfig ToConfig()
		{
            var config = new ProgressionConfig();

            // Node ids keep their list order, and duplicates are kept.
            foreach (var node in Nodes)
			{
				config.NodeIds.Add(node.NodeId);
			}

            foreach (var representation in Representations)
            {
                config.RepresentationTypes.Add(representation.Type.ToString());
                // Every representation with a non-empty Id overwrites HeroId, so the last one
                // wins. Example: Ids null, "a", "b" give HeroId "b".
                if (!string.IsNullOrEmpty(representation.Id))
                {
                    config.HeroId = representation.Id;
                }
            }

            config.Id = Id;
            // The next progression is stored by asset name, or as an empty string when none is
            // set.
            config.NextProgression = NextProgression != null ? NextProgression.name : string.Empty;
            config.MapPrefabName = MapPrefabName;
			config.TitleKey = TitleKey;
			return config;
		}
	}

	[System.Serializable]
	public class NodeEntry
	{
		public string NodeId;
	}
}
