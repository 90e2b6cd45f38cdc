/*
 * Numbers the settings screen tabs, with Default fixed at zero.
 */
namespace BravoNor.SettingsScreen
{
    public enum SettingsTab
    {
        Default = 0,
        Settings = 1,
        Help = 2
    }
}
