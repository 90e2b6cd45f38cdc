/*
 * Registers local data storage with the injector. LocalDataProvider resolves to one shared
 * LocalDataProviderImpl, and LocalDataPersister resolves to one shared instance of itself; both
 * are visible across contexts.
 */
using BravoNor.Application;
using strange.extensions.injector.api;

namespace BravoNor.LocalDataStore
{
    public class LocalDataBinder : MvcsContextBinder
    {
        public static LocalDataBinder GetInstance()
        {
            return new LocalDataBinder();
        }

        public override void BindInjections (IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<LocalDataProvider>().To<LocalDataProviderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalDataPersister>().ToSingleton().CrossContext();
        }
    }

}
