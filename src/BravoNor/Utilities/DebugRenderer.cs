/*
 * Draws a tree of debug menu entries, updates the view, and disables rendering.
 */
namespace BravoNor.Utilities
{
    public interface DebugRenderer
    {
        void DrawTree( DebugMenuComponent menu, DebugEntryNode root );
        void UpdateView();
        void Disable();
    }
}
