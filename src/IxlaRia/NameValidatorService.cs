using System;

namespace IxlaRia
{
    /// <summary>
    /// Object to handle different name validation rules for new accounts on Nimble
    /// </summary>
    public abstract class NameValidatorService
    {
        /// <summary>
        /// Is the name currently entered valid?
        /// </summary>
        public abstract bool IsNameValid(string text);

        /// <summary>
        /// Is this  character allowed in the string?
        /// </summary>
        public abstract bool IsCharacterValid(char addedChar);
    }
}
