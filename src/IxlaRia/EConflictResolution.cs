/*
 * Result of IdentityConflictManager.ResolveConflict: either resolved or not resolved.
 */
namespace IxlaRia
{
    public enum EConflictResolution
    {
        CONFLICT_RESOLVED,
        CONFLICT_NOT_RESOLVED
    }
}
