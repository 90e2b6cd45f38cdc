/*
 * Returns the collection of Android API levels that are disallowed.
 */
using System.Collections.Generic;

namespace BravoNor.Supersonic
{
    public interface IDisallowedAndroidApiLevelsProvider
    {
        ICollection<int> GetDisallowedApiLevels();
    }
}
