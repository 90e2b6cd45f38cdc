/*
 * Three load states; LoadingData is zero and thus the default.
 */
namespace IxlaRia
{
    public enum IdentityReconciliationState
    {
        LoadingData,
        Loaded,
        Error
    }
}
