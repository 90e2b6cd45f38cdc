using System;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Gets a string from some source, reporting whether that worked and the string read.
    /// </summary>
    public interface AsyncStringGetter
    {
        void GetString(Action<bool, string> onCompletion);
    }
}
