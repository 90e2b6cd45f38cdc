/*
 * Holds a single public flag for whether the debug menu is open.
 */
namespace BravoNor.Utilities
{
    public class DebugMenuModel
    {
        public bool DebugMenuOpen;
    }
}
