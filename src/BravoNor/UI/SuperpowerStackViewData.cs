/*
 * Serializable data for a superpower stack: card ids, sprites, and faction type.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.UI
{
    [Serializable]
    public struct SuperpowerStackViewData
    {
        public List<int> CardIds;
        public List<Sprite> Sprites;
        public FactionType Faction;
    }
}
