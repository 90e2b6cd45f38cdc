/*
 * Loads the social button view on the first Show and reuses it afterwards; Show activates the view
 * and Hide deactivates it. Hide does nothing if the view was never loaded.
 */
using UnityEngine;

namespace IxlaRia
{
    public class SocialButtonController
    {
        private SocialButtonView SocialView;

        //Dependency
        [Inject]
        public IScreenLoader ScreenLoader { get; set; }

        public void ShowSocialButton()
        {
            if (SocialView == null)
            {
                // If loading returns null, the next Show call tries to load again.
                SocialView = ScreenLoader.LoadView<SocialButtonView>(PrefabPathConfigKey.SocialButton);
            }

            if (SocialView == null)
            {
                return;
            }

            SocialView.gameObject.SetActive(true);
        }

        public void HideSocialButton()
        {
            if (SocialView == null)
            {
                return;
            }

            SocialView.gameObject.SetActive(false);
        }
    }
}
