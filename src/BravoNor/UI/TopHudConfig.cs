/*
 * A plain set of flags for which top HUD elements show, whether they accept input and which
 * settings tab opens first. It has two shared presets, a field-by-field copy and a readable
 * ToString.
 */
namespace BravoNor.UI
{
    using SettingsScreen;

    public class TopHudConfig
    {
        public bool ShowChatIcon;
        public bool ShowQuestsMarker;
        public bool ShowGemCount;
        public bool ShowSettingsButton;
        public bool ShowFreeGemsButton;
        public bool ShowCollectionIcon;
        public SettingsTab InitialSettingsTab;
        public bool DisallowInteraction;

        /// <summary>
        /// Every element hidden, with interaction allowed. It is a shared mutable instance, so
        /// editing its fields changes it for every user; CloneHudConfig gives a separate copy.
        /// </summary>
        public static TopHudConfig HiddenConfig = new TopHudConfig
        {
            ShowChatIcon = false,
            ShowGemCount = false,
            ShowQuestsMarker = false,
            ShowSettingsButton = false,
            ShowFreeGemsButton = false,
            ShowCollectionIcon = false,
            DisallowInteraction = false
        };

        /// <summary>
        /// The free gems button and collection icon stay false and InitialSettingsTab keeps its
        /// default.
        /// </summary>
        public static TopHudConfig VisibleConfig = new TopHudConfig
        {
            ShowChatIcon = true,
            ShowGemCount = true,
            ShowQuestsMarker = true,
            ShowSettingsButton = true,
            DisallowInteraction = false
        };

        /// <summary>
        /// Copies all eight fields into a new instance; a null argument throws on the first field
        /// access.
        /// </summary>
        public static TopHudConfig CloneHudConfig(TopHudConfig config)
        {
            return new TopHudConfig
            {
                ShowChatIcon = config.ShowChatIcon,
                ShowGemCount = config.ShowGemCount,
                ShowQuestsMarker = config.ShowQuestsMarker,
                ShowSettingsButton = config.ShowSettingsButton,
                ShowFreeGemsButton = config.ShowFreeGemsButton,
                ShowCollectionIcon = config.ShowCollectionIcon,
                DisallowInteraction = config.DisallowInteraction,
                InitialSettingsTab = config.InitialSettingsTab
            };
        }

        public override string ToString()
        {
            return string.Format("TopHudConfig[ DisallowInteraction: {0}, " +
                    "InitialSettingsTab: {1}, " +
                    "ShowChatIcon: {2}, " +
                    "ShowGemCount: {3}, " +
                    "ShowQuestsMarker: {4}, " +
                    "ShowSettingsButton: {5}, " +
                    "ShowCollectionIcon: {6}, " +
                    "ShowFreeGemsButton: {7} ]", DisallowInteraction, InitialSettingsTab, ShowChatIcon, ShowGemCount, ShowQuestsMarker, ShowSettingsButton,
                ShowCollectionIcon, ShowFreeGemsButton);
        }
    }
}
