/*
 * Returns the debug canvas for a key, creating one if there is none.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BravoNor.Utilities
{
    public interface DebugCanvasProvider
    {
        DebugCanvas GetOrCreateDebugCanvas( string key );
    }
}
