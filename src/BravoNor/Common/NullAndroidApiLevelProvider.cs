/*
 * API level provider for non-Android builds; any call throws InvalidOperationException.
 */
using System;

namespace BravoNor.Common
{
    public class NullAndroidApiLevelProvider : IAndroidApiLevelProvider
    {
        public int GetApiLevel()
        {
            throw new InvalidOperationException("This should never be called from a non-Android build.");
        }
    }
}
