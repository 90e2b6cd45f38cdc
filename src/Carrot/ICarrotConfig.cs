using System.Collections.Generic;

namespace Carrot
{
    /// <summary>
    /// Receives each value a config sets.
    /// </summary>
    public delegate void ConfigValueUpdated(string key, object newValue);

    /// <summary>
    /// A config of named values. With overwriteExisting false, a key that has a value keeps it.
    /// </summary>
    public interface ICarrotConfig
    {
        void Set(string key, object value, bool overwriteExisting = true);

        void Set(IDictionary<string, object> configParams, bool overwriteExisting = true);
    }
}
