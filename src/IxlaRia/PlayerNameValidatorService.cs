/*
 * Validates player names: a whole name passes only when it is non-empty and its length lies within
 * MinLength to MaxLength inclusive (4 to 15 by default, changeable through SetValidRange). Each
 * typed character passes only if it is a letter, a digit, a hyphen or an underscore.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxlaRia
{
    /// <summary>
    /// Object to handle different name validation rules for new accounts on Nimble
    /// </summary>
    public class PlayerNameValidatorService : NameValidatorService
    {
        private static readonly List<char> AcceptedCharacters = new List<char>()
        {
            '-', '_'
        };

        public int MinLength = 4;
        public int MaxLength = 15;

        public PlayerNameValidatorService()
        {
        }

        /// <summary>
        /// Stores both bounds as given without checking them; with min above max, IsNameValid
        /// rejects every non-empty name.
        /// </summary>
        public void SetValidRange(int min, int max)
        {
            MinLength = min;
            MaxLength = max;
        }

        public override bool IsNameValid(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            // Both bounds are inclusive: with the defaults, a 4-character name passes and a
            // 16-character one fails.
            if (text.Length < MinLength ||
                text.Length > MaxLength)
            {
                return false;
            }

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
