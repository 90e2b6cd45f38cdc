/*
 * Copies every field of a FancyDeckWidgetData onto a FancyDeckWidgetView in one pass, choosing
 * between recipe and custom-deck presentation by flags.
 */
using UnityEngine;
using UnityEngine.UI;
 
namespace BravoNor.UI
{
    public class FancyDeckWidgetViewAdapter : ViewDataAdapter<FancyDeckWidgetView, FancyDeckWidgetData>
    {
        public void Apply(FancyDeckWidgetView view, ref FancyDeckWidgetData data)
        {
            view.SetDeckImage(data.DeckSprite);
            view.SetBorderImage(data.BorderSprite);
            view.SetBackgroundImage(data.BackgroundSprite);
            view.SetBorderColor(data.BorderColor);
            
            // Only recipe widgets show the two progress bars. Other widgets hide both bars.
            if (data.IsRecipe)
            {
                view.ShowProgressBar(data.RecipeProgress, data.RecipeUnlockThreshold, data.RecipeGoal);
                view.SetProgressBarColors(data.RecipeProgressForegroundBarColor, data.RecipeProgressBackgroundBarColor);
            }
            else
            {
                view.HideProgressBar();
            }
            
            view.SetShowSelectionIndicator(data.IsSelected);
            view.SetDeckName(data.DeckNameString);
            view.SetInvalidDeckInfo(data.InvalidDeckTextString);

            view.ShowLock(data.IsLocked);
            // The counter text is updated only while locked. When unlocked, the icon is hidden and
            // any old text is left as it was.
            if (data.IsLocked)
            {
                view.SetLockCounter(data.LockCounter);
            }
            
            // Completion swaps the progress number for the complete label.
            view.SetProgressBarTextVisibility(!data.IsComplete);
            view.SetCompleteLabelVisibility(data.IsComplete);
            
            view.ShowDeleteButton(data.IsDeleteButtonVisible);
            
            view.SetTopButtonConfig(data.TopButtonConfig);
            view.SetBottomButtonConfig(data.BottomButtonConfig);
            view.ShowButtonPanel(data.IsButtonPanelVisible);
            
            view.SetIsDesaturated(data.IsDesaturated);
            
            view.SetHiddenAnimParameter(data.IsHidden);

            // When badging is on, a positive counter shows rarity and count, and a counter of 0
            // falls back to the generic badge.
            if (data.ShowNewBadging)
            {
                if (data.NewBadgingCounter > 0)
                {
                    view.ShowRarityAndCountNewBadging(data.NewBadgingCounterRarity, data.NewBadgingCounter);
                }
                else
                {
                    view.ShowGenericNewBadging();
                }
            }
            else
            {
                view.HideNewBadging();
            }
        }
    }
}
