/*
 * Serializable data for a hero shard widget: the shard currency id, count, pack index, and a shown
 * flag.
 */
using System;
using BravoNor.Inventory;
using UnityEngine;

namespace BravoNor.UI
{
    [Serializable]
    public struct FancyHeroShardWidgetData
    {
        public Currency HeroShardId;
        public int Count;
        public int PackIndex;
        public bool Showing;
    }
}
