/*
 * Wraps the legacy UI InputField used for entering deck names. It filters each typed character and
 * offers focus, clear, set and get operations, each guarded against a missing field. The validator
 * is attached in Awake, so it applies only if InputField is assigned by then.
 */
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BravoNor.DeckEditor
{
    public class DeckNameInputView : UIBehaviour
    {
        public InputField InputField;

        /// <summary>
        /// Symbols accepted in addition to letters, digits, whitespace and punctuation.
        /// </summary>
        private static readonly List<char> AcceptedCharacters = new List<char>(){'+','-','/'};

        protected override void Awake()
        {
            base.Awake();

            if (InputField != null)
            {
                InputField.onValidateInput += HandleCustomValidation;
                UnityInputKeyboardDismissWorkaround.AddComponentToInputField(InputField, null, null);
            }
        }

        /// <summary>
        /// Returning '\0' makes the InputField drop the character. For example, '+' passes through
        /// the extra list, while '$' is a currency symbol rather than punctuation and is rejected.
        /// </summary>
        private char HandleCustomValidation(string text, int charindex, char addedchar)
        {
            if ( Char.IsLetterOrDigit(addedchar) || Char.IsWhiteSpace(addedchar) || Char.IsPunctuation(addedchar) || AcceptedCharacters.Contains(addedchar) )
            { 
                return addedchar;
            }
            else
            {
                return '\0';
            }
        }

        public void FocusOnInputField()
        {
            if (InputField != null)
            {
                // Select is called before ActivateInputField so the field takes focus before text
                // editing starts.
                InputField.Select();
                InputField.ActivateInputField();
            }
        }

        public void ClearInputField()
        {
            if (InputField != null)
            {
                InputField.text = string.Empty;
            }
        }

        public void SetInputText(string text)
        {
            if (InputField != null)
            {
                InputField.text = text;
            }
        }

        /// <summary>
        /// Returns an empty string rather than null when no field is assigned.
        /// </summary>
        public string GetCurrentText()
        {
            if (InputField != null)
            {
                return InputField.text;
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
