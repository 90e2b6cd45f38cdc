/*
 * Pack preview card screen view that adds a localized header label and a pack image.
 */
using BravoNor.DeckEditor;
using BravoNor.Utilities;
using TMPro;
using UnityEngine.UI;

namespace BravoNor.Store
{
    public class PackPreviewScreenView : CardScreenView
    {
        public LocalizedTextSetter HeaderLabel;
        public Image PackImage;
    }
}
