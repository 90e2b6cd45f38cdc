/*
 * Initializes the local currency updater, which registers it for catalog refresh notifications;
 * any timing around this step comes from the TimedCommand base.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.LocalDataStore;

namespace BravoNor.Purchasing
{
    public class InitializeLocalDataLocaleCurrencyUpdaterCommand : TimedCommand
    {
        [Inject]
        public LocalDataLocalCurrencyUpdater LocalDataLocalCurrencyUpdater { private get; set; }

        protected override void OnExecute()
        {
            LocalDataLocalCurrencyUpdater.Initialize();
        }
    }
}
