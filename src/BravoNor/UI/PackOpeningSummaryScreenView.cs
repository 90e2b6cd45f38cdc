/*
 * Extends the card screen view with the pack-opening summary presentation settings.
 */
using BravoNor.DeckEditor;
using UnityEngine;

namespace BravoNor.UI
{
    public class PackOpeningSummaryScreenView : CardScreenView
    {
        public PackOpeningSummaryPresentationConfig PresentationConfig;
    }
}
