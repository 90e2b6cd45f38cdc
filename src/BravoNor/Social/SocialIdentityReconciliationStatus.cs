/*
 * Tells whether a resolved identity conflict needs a restart or not.
 */
namespace BravoNor.Social
{
    public enum SocialIdentityReconciliationStatus
    {
        ConflictResolvedNoRestartNeeded,
        ConflictResolvedRestartNeeded,
    }
}
