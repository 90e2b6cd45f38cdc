/*
 * Disallowed-API-level provider for non-Android builds; calling it always throws
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Supersonic
{
    public class NullDisallowedAndroidBuildVersionProvider : IDisallowedAndroidApiLevelsProvider
    {
        public ICollection<int> GetDisallowedApiLevels()
        {
            throw new InvalidOperationException("This should never be called from a non-Android build.");
        }
    }
}
