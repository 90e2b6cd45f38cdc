/*
 * Shows a version string by writing it straight into its VersionText field.
 */
using TMPro;
using strange.extensions.mediation.impl;

namespace BravoNor.LandingScreen
{
    public class BuildView : View
    {
        public TextMeshProUGUI VersionText;

        public void SetVersionText(string text)
        {
            VersionText.text = text;
        }
    }
}
