/*
 * Registration funnel steps, each tagged with a lowercase DescriptionAttribute string, snake_case
 * where multiword, except None, whose label is capitalized. ToString returns the member name, so
 * reading these strings needs the attribute.
 */
using System.ComponentModel;

namespace IxlaRia
{
    public enum RegistrationStatus
    {
        [DescriptionAttribute("None")]
        None,
        [DescriptionAttribute("pop_up_seen")]
        PopUpSeen,
        [DescriptionAttribute("email_entered")]
        EmailEntered,
        [DescriptionAttribute("code_verified")]
        CodeVerified,
        [DescriptionAttribute("profile_completed")]
        ProfileCompleted,
        [DescriptionAttribute("canceled")]
        Canceled,
        [DescriptionAttribute("error")]
        Error
    }
}
