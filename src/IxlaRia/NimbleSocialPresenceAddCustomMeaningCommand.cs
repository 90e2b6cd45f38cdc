/*
 * Adds the signal's UserPresence to the shared map. If an entry with the same StatusID is already
 * present, default or custom, the new one is ignored rather than replaced.
 */
using IxlaRia;
using strange.extensions.command.impl;

namespace IxlaRia
{
	public class SocialPresenceAddCustomMeaningSignal : strange.extensions.signal.impl.Signal<UserPresence>
	{
	}

	public class SocialPresenceAddCustomMeaningCommand : Command
	{
		[Inject]
		public UserPresence		PresenceMeaning		{ get; set; }

		[Inject]
		public UserPresenceMap	UserPresenceMap		{ get; set; }

		public override void Execute( )
		{
			UserPresenceMap.Add( PresenceMeaning );
		}
	}
}
