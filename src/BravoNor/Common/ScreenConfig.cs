using BravoNor.UI;
using BravoNor.Social;


namespace BravoNor.Common
{
    public class ScreenConfig
    {
        public TopHudConfig HudConfig;
        public HeroesPresenceKey Presence;

        public bool UseFade;

        /// <summary>
        /// Static and mutable, so changing it affects only configs created afterwards.
        /// </summary>
        public static float DefaultFadeAlpha = 0.66f;
        // For dialogs with longer than a second loading times
        public static float DarkerFadeAlpha = 0.9f;
        public float FadeAlpha = DefaultFadeAlpha;
    }
}
