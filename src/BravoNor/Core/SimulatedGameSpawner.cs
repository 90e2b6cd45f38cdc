using BravoNor.Core.Application;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;

namespace BravoNor.Core
{
    /// <summary>
    /// Builds a second game, apart from the live one, that plays can be tried on: its own rules
    /// and state, the live game's card data, and the local services that carry out plays.
    /// </summary>
    public class SimulatedGameSpawner
    {
        public virtual IInjector CreateSimulationForPrediction(IInjector outerInjector, RngProvider rngProvider)
        {
            var binder = new InjectionBinder();
            var externals = new ExternalBindings
            {
                CardDataProvider = outerInjector.binder.GetInstance<CardDataProvider>(),
                CardDatabase = outerInjector.binder.GetInstance<CardDatabase>()
            };
            GameBinder.AddConfiguredBindings(binder.injector, externals, new SystemBindingConfig { RngSeed = rngProvider.GetSeed() });
            LocalServiceBinder.AddBindings(binder.injector);
            return binder.injector;
        }
    }
}
