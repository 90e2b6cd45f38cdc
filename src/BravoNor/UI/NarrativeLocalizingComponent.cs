/*
 * Supplies strings for localization by writing each TextMeshPro's LocalizedTextSetter key and
 * current text to the writer, for every TextMeshPro under this object. A setter is added to any
 * text object that lacks one, even when that text is then skipped. An entry is written only when
 * both the text and the key are non-empty.
 */
using BravoNor.Common;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.UI
{
    public class NarrativeLocalizingComponent : MonoBehaviour, LocalizedStringGenerator
    {
        public void GenerateStrings(LocalizedStringWriter writer)
        {
            var childTexts = GetComponentsInChildren<TMPro.TextMeshPro>();
        
            foreach (var childText in childTexts)
            {
                WriteText(writer, childText);
            }
        }

        private static void WriteText(LocalizedStringWriter writer, TMPro.TextMeshPro textObject)
        {
            var localizer = textObject.gameObject.GetOrAddComponent<LocalizedTextSetter>();

            if (ShouldWriteText(textObject, localizer))
            {
                writer.AddString(localizer.Key, textObject.text);
            }
        }
        
        private static bool ShouldWriteText(TMPro.TextMeshPro textObject, LocalizedTextSetter localizer)
        {
            if (string.IsNullOrEmpty(textObject.text))
            {
                return false;
            }
            
            if (string.IsNullOrEmpty(localizer.Key))
            {
                return false;
            }

            return true;
        }
    }
}
