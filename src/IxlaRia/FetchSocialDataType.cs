/*
 * Kinds of social data to fetch; UNKNOWN is zero, the default value.
 */
namespace IxlaRia
{
    public enum FetchSocialDataType
    {
        UNKNOWN = 0,
        FRIENDS = 1
    }
}
