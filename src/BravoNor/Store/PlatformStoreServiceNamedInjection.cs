/*
 * Names the cheat and release bindings of the platform store service.
 */
namespace BravoNor.Store
{
    public enum PlatformStoreServiceNamedInjection
    {
        CheatPlatformStoreService,
        ReleasePlatformStoreService
    }
}
