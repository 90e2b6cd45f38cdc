/*
 * Serializable pairing of a hero id with its default deck sprite.
 */
using System;
using UnityEngine;

namespace BravoNor.UI
{
    [Serializable]
    public struct HeroAndDeckSprite
    {
        public String HeroId;
        public Sprite DefaultDeckSprite;
    }
}
