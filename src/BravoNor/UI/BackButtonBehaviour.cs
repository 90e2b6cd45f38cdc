/*
 * Numbers the back button actions explicitly from 0 to 6, so each value stays fixed if the members
 * are reordered.
 */
namespace BravoNor.UI
{
    public enum BackButtonBehaviour
    {
        DoNothing        = 0,
        MinimizeApp      = 1,
        GoToPreviousScreen  = 2,
        ClosePopUp       = 3,
        PromptDeleteDialog = 4,
        PopToScreenName  = 5,
        ConcedeGame      = 6
    }
}
