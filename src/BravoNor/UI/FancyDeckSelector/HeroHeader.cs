/*
 * Serializable pairing of a hero id with its hero icon sprite.
 */
using System;
using UnityEngine;

namespace BravoNor.UI.FancyDeckSelector
{
    [Serializable]
    public struct HeroHeader
    {
        public string HeroId;
        public Sprite HeroIcon;
    }
}
