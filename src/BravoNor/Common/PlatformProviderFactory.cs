/*
 * Returns a new Unity runtime platform provider on each call.
 */
namespace BravoNor.Common
{
    public class PlatformProviderFactory
    {
        public static IPlatformProvider CreatePlatformProvider()
        {
            return new UnityRuntimePlatformProvider();
        }
    }
}
