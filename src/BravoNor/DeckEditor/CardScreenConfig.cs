/*
 * Holds the controller type and whether HUD buttons are hidden.
 */
using System;

namespace BravoNor.DeckEditor
{
    public class CardScreenConfig
    {
        public Type DeckEditorControllerType;
        public bool HideHudButtons;
    }
}
