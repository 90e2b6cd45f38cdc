/*
 * On registration, looks up the localized BUILD_VERSION string, uses it as a format string with
 * the build version as argument {0}, and shows the result on the view.
 */
using strange.extensions.mediation.impl;
using BravoNor.Utilities;
using BravoNor.Multiplayer.Config;

namespace BravoNor.LandingScreen
{
    public class BuildViewMediator : Mediator
    {
        private const string BUILD_VERSION = "BUILD_VERSION";

        [Inject]
        public BuildView View { private get; set; }

        [Inject]
        public BuildInfoProvider BuildInfoProvider { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        public override void OnRegister()
        {
            // The localized text needs a {0} placeholder for the version to appear; malformed
            // braces make string.Format throw a FormatException.
            string localizedString = LocalizationMapper.TranslateString(BUILD_VERSION);
            string appendedString = string.Format(localizedString, BuildInfoProvider.GetBuildVersion());

            View.SetVersionText(appendedString);
        }
    }
}
