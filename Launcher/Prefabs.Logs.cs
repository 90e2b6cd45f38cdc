using UnityEngine;

namespace BravoNor.Launcher
{
    public static partial class Prefabs
    {
        // A debug build's: the exception panel the boot puts up holds its view.
        static partial void DeclareLogs()
        {
            EngineLoop.PrefabContents["Bootstrap/ExceptionHandlerMessageUI"] = prefab => prefab.AddComponent<BravoNor.Common.DebugGlobalExceptionHandlerView>();
        }
    }
}
