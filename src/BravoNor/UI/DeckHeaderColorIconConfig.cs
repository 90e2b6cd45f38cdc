/*
 * Serializable pairing of a card color with its icon and background icon sprites.
 */
using BravoNor.Engine.Components;
using UnityEngine;
using System;

namespace BravoNor.UI
{
    [Serializable]
    public struct DeckHeaderColorIconConfig
    {
        public CardColor Color;
        public Sprite Icon;
        public Sprite BackgroundIcon;
    }
}
