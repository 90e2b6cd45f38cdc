using System.Text;

namespace BravoNor.Audio
{
    /// <summary>
    /// Sound event names hold only letters, digits and underscores: every other character, such as
    /// a space or a bracket in a view or prefab name, becomes an underscore.
    /// </summary>
    public static class AudioEventNameSanitizer
    {
        public static string Sanitize(string eventName)
        {
            var sanitized = new StringBuilder(eventName.Length);
            foreach (var character in eventName)
            {
                sanitized.Append((character < 128 && char.IsLetterOrDigit(character)) || character == '_' ? character : '_');
            }
            return sanitized.ToString();
        }
    }
}
