/*
 * Reports the Unity runtime platform through a virtual method that a subclass can override.
 */
using UnityEngine;

namespace BravoNor
{
    [ExcludeFromCodeCoverage]
    public class PlatformDecider
    {
        public PlatformDecider()
        {
        }
        
        public virtual RuntimePlatform GetPlatform()
        {
            return UnityEngine.Application.platform;
        }
    }
}
