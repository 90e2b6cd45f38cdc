/*
 * Whether game over rewards replace the current screen or are laid over it.
 */
namespace BravoNor.GameOver
{
    public enum ShowGameOverRewardsPresentationType
    {
        ReplaceScreen,
        OverlayScreen,
    }
}
