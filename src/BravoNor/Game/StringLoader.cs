/*
 * String resource loader with an added asynchronous load that passes a bool and a string to its
 * callback.
 */
using System;

namespace BravoNor.Game
{
    public interface StringLoader : IDataResourcerLoader<string>
    {
        void LoadAsync(string packDataPath, Action<bool, string> handleFileLoaded);
    }
}
