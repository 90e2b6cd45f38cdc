/*
 * ScriptableObject that holds a list of resource names and exposes it both as a resource list and
 * as the object to serialize to JSON.
 */
using System.Collections.Generic;
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Game
{
    public class ResourceListAsset :ScriptableObject, JsonEnabledAssetProcessor, ResourceListDataConverter
    {
        public const string HERO_LIST_ASSET_NAME = "HeroList";
        
        public List<string> ResourceNames;

        public List<string> ToResourceList()
        {
            // Returns the field itself, not a copy, so callers share the asset's list.
            return ResourceNames;
        }

        public object ToJsonObject()
        {
            // The JSON output is that same name list.
            return ToResourceList();
        }
    }
}
