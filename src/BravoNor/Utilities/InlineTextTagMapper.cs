/*
 * Stores replacement text keyed by the lowercased tag, so lookups ignore case, and adding a tag
 * that differs only in case replaces the earlier text.
 */
using System.Collections.Generic;

namespace BravoNor.Utilities
{
    public class InlineTextTagMapper
    {
        private readonly Dictionary<string, string> TagToTextDictionary = new Dictionary<string, string>();

        public bool GetTextForTag(string tag, out string text)
        {
            var insensitive = tag.ToLower();
            return TagToTextDictionary.TryGetValue(insensitive, out text);
        }

        public void AddTextForTag(string tag, string text)
        {
            TagToTextDictionary[tag.ToLower()] = text;
        }
    }
}
