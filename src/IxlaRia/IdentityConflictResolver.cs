/*
 * Takes a PersonaConflictResolver through ReportConflict and exposes HandleConflict.
 */
namespace IxlaRia
{
    public interface IdentityConflictResolver
    {
        void ReportConflict(PersonaConflictResolver resolver);
        void HandleConflict();
    }
}
