using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class GoogleUnlockAchievementSignal : Signal<string> { }

    public class GoogleIncrementAchievementSignal : Signal<string, int> { }

    public class GoogleShowAchievementsScreenSignal : Signal { }

    public class LoginToGameCenterSignal : Signal { }

    /// <summary>
    /// Shares the Google Play signals. Nothing here reaches Google Play Games: it exists on
    /// Android devices only, so the sign-in and achievement requests have no listener elsewhere.
    /// </summary>
    public class GoogleBinder : BinderHelper
    {
        public override void BindInjections()
        {
            BindTypeToSingleton<GoogleUnlockAchievementSignal>();
            BindTypeToSingleton<GoogleIncrementAchievementSignal>();
            BindTypeToSingleton<GoogleShowAchievementsScreenSignal>();
            BindTypeToSingleton<LoginToGameCenterSignal>();
        }

        public override void BindMediators()
        {
        }

        public override void BindCommands()
        {
        }
    }

    /// <summary>
    /// Makes Google Play Games the social platform where the device has it (Android only); on
    /// other platforms there is nothing to activate.
    /// </summary>
    public class ActivateGoogleSocialPlatformCommand : Command
    {
        public override void Execute()
        {
        }
    }
}
