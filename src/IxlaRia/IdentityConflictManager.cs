/*
 * Checks for identity conflicts, lists the conflicting ids and resolves by a chosen identity.
 */
namespace IxlaRia
{
    public interface IdentityConflictManager
    {
        bool HasConflict();
        string[] GetConflictingIds();
        EConflictResolution ResolveConflict(string identityToUse);
    }
}
