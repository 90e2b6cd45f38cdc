/*
 * Finds a GUID in free text with a case-insensitive 8-4-4-4-12 hex pattern. GetGuid returns the
 * first match in lowercase, so mixed-case inputs compare equal, and throws ArgumentException when
 * there is none.
 */
using System;
using System.Text.RegularExpressions;

namespace BravoNor.Core
{
    public class CardGuidRecognizer
    {
        private const string GUID_PATTERN = "[A-F0-9]{8}(?:-[A-F0-9]{4}){3}-[A-F0-9]{12}";

        public bool ContainsGuid(string text)
        {
            return Regex.IsMatch(text, GUID_PATTERN, RegexOptions.IgnoreCase);
        }

        public string GetGuid(string text)
        {
            var match = Regex.Match(text, GUID_PATTERN, RegexOptions.IgnoreCase);
            if (string.IsNullOrEmpty(match.Value))
            {
                throw new ArgumentException("text does not contain a guid.");
            }
            return match.Value.ToLowerInvariant();
        }
    }
}
