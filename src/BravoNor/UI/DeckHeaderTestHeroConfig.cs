/*
 * Serializable pairing of a hero id with a superpower card face sprite.
 */
using BravoNor.Engine.Components;
using UnityEngine;
using System;

namespace BravoNor.UI
{
    [Serializable]
    public struct DeckHeaderTestHeroConfig
    {
        public string HeroId;
        public Sprite SuperpowerCardFace;
    }
}
