/*
 * Validates names for Facebook-linked accounts: every whole name passes, while each typed
 * character must be a letter or digit, a hyphen, an underscore or a space.
 */
using System.Collections.Generic;
using System.Linq;

namespace IxlaRia
{
    /// <summary>
    /// Object to handle different name validation rules for new accounts on Nimble
    /// </summary>
    public class FacebookNameValidatorService : NameValidatorService
    {
        private static readonly List<char> AcceptedCharacters = new List<char>()
        {
            '-', '_', ' '
        };

        public FacebookNameValidatorService()
        {
        }

        public override bool IsNameValid(string text)
        {
            // No length or content check is made here, so null or empty text also returns true.
            return true;
        }

        public override bool IsCharacterValid(char addedChar)
        {
            if (char.IsLetterOrDigit(addedChar))
            {
                return true;
            }

            if (AcceptedCharacters.Contains(addedChar))
            {
                return true;
            }

            return false;
        }
    }
}
