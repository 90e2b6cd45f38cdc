using System.Text;

namespace BravoNor.Audio
{
    /// <summary>
    /// Turns a name built from screen, object or prefab names into a sound event name: letters,
    /// digits and underscores are kept, and every other character becomes an underscore.
    /// </summary>
    public static class AudioEventNameSanitizer
    {
        public static string Sanitize(string eventName)
        {
            if (string.IsNullOrEmpty(eventName))
            {
                return string.Empty;
            }

            var sanitized = new StringBuilder(eventName.Length);
            foreach (char c in eventName.Trim())
            {
                sanitized.Append(char.IsLetterOrDigit(c) || c == '_' ? c : '_');
            }
            return sanitized.ToString();
        }
    }
}
