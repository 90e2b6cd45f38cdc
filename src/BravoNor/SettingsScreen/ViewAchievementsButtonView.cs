/*
 * A button that opens the achievements UI. Whenever it is enabled while the user is not
 * authenticated, it hides itself.
 */
using strange.extensions.mediation.impl;
using BravoNor.Common;

namespace BravoNor.SettingsScreen
{
    public class ViewAchievementsButtonView : View
    {
        [Inject]
        public IAchievementManager AchievementManager { private get; set; }

        private void OnEnable()
        {
            // OnEnable can run before Unity's Start, so the base View setup is run here before
            // AchievementManager is used.
            Start();
            if (!AchievementManager.VerifyUserAuthenticated())
            {
                gameObject.SetActive(false);
            }
        }

        public void HandleButtonPress()
        {
            AchievementManager.ShowAchievementUi();
        }
    }
}
