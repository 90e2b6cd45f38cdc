/*
 * Serializable settings for one widget button: visibility, enabled state, label, and color.
 */
using System;
using UnityEngine;

namespace BravoNor.UI
{
    [Serializable]
    public struct FancyDeckWidgetButtonConfig
    {
        public bool Visible;
        public bool Enabled;
        public String Label;
        public Color Color;
    }
}
