using System.ComponentModel;

namespace IxlaRia
{
    public enum SocialViewLayerAction
    {
        Show,
        Hide,
        Toggle
    }

    /// <summary>
    /// The social feature that telemetry names as the source of an action. EMPTY_STRING (also
    /// NO_FEATURE and Default) means no override: the receiving screen puts its own feature.
    /// </summary>
    public enum TelemetrySocialFeature
    {
        [Description("")]
        EMPTY_STRING = 0,
        [Description("")]
        NO_FEATURE = EMPTY_STRING,
        [Description("")]
        Default = EMPTY_STRING,
        [Description("friends_list")]
        FRIENDS_LIST,
        [Description("account_settings")]
        ACCOUNT_SETTINGS,
        [Description("game_center_login")]
        GAME_CENTER_LOGIN,
        [Description("returning_player")]
        ReturningPlayer
    }
}
