/*
 * Enum with a single member, EnglishCheatsOnly, which is also its default value.
 */
namespace BravoNor.Utilities
{
    public enum LocalizationMapperType
    {
        EnglishCheatsOnly
    }
}
