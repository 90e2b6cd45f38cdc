/*
 * Builds a new application-environment wrapper around the bridge component on every GetInstance
 * call, so instances are not cached.
 */
namespace BravoNor.Application
{
    public class HeroesNimbleApplicationEnvironmentFactoryImpl : HeroesNimbleApplicationEnvironmentFactory
    {
        public HeroesNimbleApplicationEnvironmentWrapper GetInstance()
        {
            return new HeroesNimbleApplicationEnvironment(NimbleBridge_ApplicationEnvironment.GetComponent());
        }
    }
}
