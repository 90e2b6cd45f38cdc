/*
 * SKU validation outcomes, with Valid as the default value.
 */
namespace BravoNor.Purchasing
{
    public enum SkuValidationServiceResults
    {
        Valid,
        Invalid,
        Error
    }
}
