/*
 * Timed command whose only work is to call Init on the injected updater, which subscribes it to
 * network status changes.
 */
using BravoNor.Application;

namespace BravoNor.Network
{
    public class InitCrashLoggerNetworkStatusUpdaterCommand : TimedCommand
    {
        [Inject]
        public CrashLoggerNetworkStatusUpdater CrashLoggerNetworkStatusUpdater { private get; set; }

        public InitCrashLoggerNetworkStatusUpdaterCommand() 
        {
        }
        
        protected override void OnExecute()
        {
            CrashLoggerNetworkStatusUpdater.Init();
        }
    }
}
