/*
 * Registers presence bindings: one shared UserPresenceMap for every injection point, and the
 * broadcast signals mapped to their commands. Each bind call receives the presence-service flag
 * read from configuration.
 */
using IxlaRia;
using BravoNor.Application;
using BravoNor.Origin;

namespace IxlaRia
{
	public class PresenceBinder : BinderHelper
	{
		public override void BindInjections( )
		{
			BindTypeToSingleton<UserPresenceMap>( );
		}

		public override void BindMediators( )
		{
			//no mediators
		}

		public override void BindCommands( )
		{
			bool enablePresenceService = IxlaRiaConfig.Instance.GetBool( GeneralConfigKey.EnablePresenceService );
			if ( DefineReader.GetInstance( ).IsWindows( false ) )
			{
				// Windows supports both Origin and Nexus presence right now
				this.BindSignalToCommands<PresenceBroadcastSignal, PresenceBroadcastCommand, UpdateOriginPresenceCommand>( enablePresenceService );
			}
			else
			{	// Other platforms only support Nexus
				this.BindSignalToCommand<PresenceBroadcastSignal, PresenceBroadcastCommand>( enablePresenceService );
			}
			// The last-presence signal is bound the same way on every platform.
			this.BindSignalToCommand<PresenceBroadcastLastSignal, PresenceBroadcastLastCommand>( enablePresenceService );
		}
	}
}
