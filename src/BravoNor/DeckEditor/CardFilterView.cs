/*
 * Unity UI view for the deck editor's card search: a filter button, an input field shown and
 * hidden through an animator, and an icon that shows whether the filter is active. Awake attaches
 * a character filter to the input field and adds a keyboard-dismiss workaround component to it.
 * The public methods let a caller show, focus, clear and read the search field and switch the
 * visual state. Each one null-checks the object it touches and does nothing when that object is
 * unassigned.
 */
using BravoNor.Application;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BravoNor.DeckEditor
{
    public class CardFilterView : UIBehaviour
    {
        public GameObject CardFilterButtonRootGameObject;
        public Animator CardFilterInputAnimator;
        public string CardFilterInputVisibleParam;
        public string CardFilterInputPCParam;
        public InputField CardFilterInputField;
        public Image CardFilterStateImage;
        public Sprite CardFilterActiveSprite;
        public Sprite CardFilterInactiveSprite;
        public Animator SearchButtonAnimator;
        public string SearchButtonCancelVisibleParam;
        /// <summary>
        /// Symbols accepted in addition to letters, digits, whitespace and punctuation. '+' is a
        /// math symbol, not punctuation, to char.IsPunctuation, while '-' and '/' already pass the
        /// punctuation check.
        /// </summary>
        private static readonly List<char> AcceptedCharacters = new List<char> { '+', '-', '/' };

        protected override void Awake()
        {
            base.Awake();
            
            if (HasCardFilterInputField())
            {
                CardFilterInputField.onValidateInput += HandleCustomValidation;
                UnityInputKeyboardDismissWorkaround.AddComponentToInputField(CardFilterInputField, null, null);
            }
        }

        private bool HasCardFilterInputField()
        {
            return CardFilterInputField != null;
        }

        /// <summary>
        /// Returning default(char), the null character, makes the InputField drop the typed
        /// character; any other return is inserted. Letters, digits, whitespace, punctuation and
        /// the listed symbols pass, so for example '$' or '=' are rejected.
        /// </summary>
        private char HandleCustomValidation(string text, int charindex, char addedchar)
        {
            if (char.IsLetterOrDigit(addedchar))
            {
                return addedchar;
            }

            if (char.IsWhiteSpace(addedchar))
            {
                return addedchar;
            }

            if (char.IsPunctuation(addedchar))
            {
                return addedchar;
            }

            if (AcceptedCharacters.Contains(addedchar))
            {
                return addedchar;
            }

            return default(char);
        }

        public void SetSearchButtonCancelVisible(bool visible)
        {
            if (SearchButtonAnimator != null)
            {
                SearchButtonAnimator.SetBool(SearchButtonCancelVisibleParam, visible);
            }
        }

        public void SetCardFilterInputVisible(bool visible)
        {
            if (CardFilterInputAnimator != null)
            {
                // On Windows the PC parameter is set to true; this method never sets it back to
                // false.
                if (DefineReader.GetInstance().IsWindows(true))
                {
                    CardFilterInputAnimator.SetBool(CardFilterInputPCParam, true);
                }
                
                CardFilterInputAnimator.SetBool(CardFilterInputVisibleParam, visible);
            }
        }

        public void FocusOnInputField()
        {
            if (HasCardFilterInputField())
            {
                // Select comes first, then ActivateInputField, so the field takes selection and
                // then starts editing.
                CardFilterInputField.Select();
                CardFilterInputField.ActivateInputField();
            }
        }
        
        public void FocusOffInputField()
        {
            if (HasCardFilterInputField())
            {
                CardFilterInputField.DeactivateInputField();
            }
        }

        public void ClearInputField()
        {
            if (HasCardFilterInputField())
            {
                CardFilterInputField.text = string.Empty;
            }
        }

        public string GetCurrentSearchTerm()
        {
            if (HasCardFilterInputField())
            {
                return CardFilterInputField.text;
            }
            // With no input field assigned, the search term is empty.
            return string.Empty;
        }

        public void SetVisualState(bool isActive)
        {
            if (CardFilterStateImage != null)
            {
                CardFilterStateImage.sprite = isActive ? CardFilterActiveSprite : CardFilterInactiveSprite;
            }

            // The cancel button is visible exactly while the filter is active.
            SetSearchButtonCancelVisible(isActive);
        }

        public void HideCardFilterButton()
        {
            if (CardFilterButtonRootGameObject != null)
            {
                CardFilterButtonRootGameObject.SetActive(false);
            }
        }
    }
}
