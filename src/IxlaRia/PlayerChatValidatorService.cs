namespace IxlaRia
{
    /// <summary>
    /// Object to validate characters entered in player chat
    /// </summary>
    public class PlayerChatValidatorService
    {
        public PlayerChatValidatorService()
        {
        }

        /// <summary>
        /// Is this character allowed in the string?
        /// There must NOT be high or low surrogetes.
        /// see also: https://www.unicode.org/glossary/#surrogate_code_point
        /// </summary>
        public bool IsCharacterValid(char addedChar)
        {
            // Any surrogate half is rejected, so characters outside the Basic Multilingual Plane
            // cannot be typed, since each is two surrogate chars.
            if (char.IsHighSurrogate(addedChar) || char.IsLowSurrogate(addedChar))
            {
                return false;
            }
            return true;
        }
    }
}
