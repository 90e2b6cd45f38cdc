using System.Text;

namespace BravoNor.Audio
{
    /// <summary>
    /// Makes a name built from screen, object or prefab names usable as a sound event name: every
    /// character other than a letter, a digit or '_' becomes '_'.
    /// </summary>
    public static class AudioEventNameSanitizer
    {
        public static string Sanitize(string eventName)
        {
            if (string.IsNullOrEmpty(eventName))
            {
                return eventName;
            }

            var sanitized = new StringBuilder(eventName.Length);
            foreach (var c in eventName)
            {
                sanitized.Append((c < 128 && char.IsLetterOrDigit(c)) || c == '_' ? c : '_');
            }
            return sanitized.ToString();
        }
    }
}
