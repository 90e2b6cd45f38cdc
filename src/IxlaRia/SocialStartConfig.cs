/*
 * Enabled is zero, so an unset value reads as Enabled.
 */
namespace IxlaRia
{
    public enum SocialStartConfig
    {
        Enabled = 0,
        Disabled
    }
}
