/*
 * Screen view for the recipe warning. It raises a signal when OK is tapped and shows a
 * remaining-times label whose localization key depends on the count.
 */
using UnityEngine;
using BravoNor.Common;
using TMPro;
using strange.extensions.signal.impl;

namespace BravoNor.DeckRecipes
{
    public class DeckRecipeWarningScreenView : ScreenView<DeckRecipeWarningScreenContext>
    {
        public TextMeshProUGUI  TimesToShowLabel;
        public string           TimesToShowLocKey;
        public string           TimesToShowLocKeySingular;

        // Signals
        public Signal                           OnOkButtonTappedSignal                  = new Signal();

        public void SignalOkButtonTapped()
        {
            OnOkButtonTappedSignal.Dispatch();
        }

        /// <summary>
        /// Exactly 1 gets the singular key; 0, negative numbers and larger counts get the plural
        /// one.
        /// </summary>
        public string GetLocKeyForXMoreTimes(int moreTimes)
        {
            if(moreTimes == 1)
            {
                return TimesToShowLocKeySingular;
            }

            return TimesToShowLocKey;
        }

        public void SetTimesToShowLabel(string text)
        {
            // The label is optional, and without it the text is dropped.
            if(TimesToShowLabel != null)
            {
                TimesToShowLabel.text = text;
            }
        }
    }
}
