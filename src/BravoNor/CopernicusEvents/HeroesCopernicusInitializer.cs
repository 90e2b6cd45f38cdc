/*
 * Initializes the injected metrics client with the component, then hands the client back to the
 * component. HasBeenInitialized becomes true only after both steps run.
 */
using BravoNor.Common;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.CopernicusEvents
{
    public class HeroesCopernicusInitializer : ICopernicusInitializer
    {
        [Inject]
        public HeroesCopernicusComponent HeroesCopernicusComponent
        {
            private get;
            set;
        }

        [Inject]
        public CopernicusClient CopernicusClient
        {
            private get;
            set;
        }

        [Inject]
        public ChannelLogger ChannelLogger
        {
            private get;
            set;
        }

        public bool HasBeenInitialized { get; private set; } = false;

        public void Initialize()
        {
            // If the client is already initialized, a warning is logged and nothing else happens;
            // HasBeenInitialized is not set on this path.
            if (CopernicusClient.IsInitialized())
	        {
		        ChannelLogger.LogWarning("METRICS", "Trying to initialize CopernicusClient when it's already initialized. Skipping.");
		        return;
	        }

			CopernicusClient.Initialize(HeroesCopernicusComponent);
	        HeroesCopernicusComponent.SetCopernicusClient(CopernicusClient);
            
            HasBeenInitialized = true;
        }
    }
}
