/*
 * Wires up the recipe warning screen. On register it hooks the OK button and fills in the
 * remaining-times label. On OK it pops the screen and then runs the context's completion callback.
 */
using BravoNor.Common;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;

namespace BravoNor.DeckRecipes
{
    public class DeckRecipeWarningScreenMediator : Mediator
    {
        [Inject] public DeckRecipeWarningScreenView View         { private get; set; }
        [Inject] public ScreenLoader                ScreenLoader { private get; set; }
        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }

        public override void OnRegister()
        {
            View.OnOkButtonTappedSignal.AddListener(HandleOkTapped);

            int remainingTimesToShow = View.GetContext().WillShowThisManyMoreTimes;
            // A count of zero or less hides the count by clearing the label.
            if (remainingTimesToShow <= 0)
            {
                View.SetTimesToShowLabel(string.Empty);
            }
            else
            {
                // The view picks a singular key for a count of 1. The translated text is a format
                // string with the count as its first argument, so a count of 3 fills {0} with 3.
                string locKey = LocalizationMapper.TranslateString(View.GetLocKeyForXMoreTimes(remainingTimesToShow));
                string locString = string.Format(locKey, remainingTimesToShow);

                View.SetTimesToShowLabel(locString);
            }
        }

        private void HandleOkTapped()
        {
            ScreenLoader.PopScreenByName("RecipeWarningScreen");

            if (View.GetContext().OnComplete != null)
            {
                View.GetContext().OnComplete();
            }
        }
    }
}
