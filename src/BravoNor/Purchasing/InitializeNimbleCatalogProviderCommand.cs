/*
 * Initializes the Nimble catalog provider with TIME_BETWEEN_REFRESHES of 30.0 as one TimedCommand
 * step.
 */
using BravoNor.Application;

namespace BravoNor.Purchasing
{
    public class InitializeNimbleCatalogProviderCommand : TimedCommand
    {
        private const float TIME_BETWEEN_REFRESHES = 30.0f;

        [Inject]
        public NimbleCatalogProvider NimbleCatalogProvider { private get; set; }

        protected override void OnExecute()
        {
            NimbleCatalogProvider.Initialize(TIME_BETWEEN_REFRESHES);
        }
    }
}
