/*
 * Passes a visibility request to the shared FriendsMenuController as Hide, Show or Toggle. Show
 * and Toggle also pass the telemetry override, and any other action value does nothing.
 */
namespace IxlaRia
{
	public class FriendScreenSetVisibilitySignal : strange.extensions.signal.impl.Signal<SocialViewVisibilityParams>
	{
	}


	public class FriendScreenSetVisibilityCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public FriendsMenuController Controller { get; set; }
        
		[Inject]
		public SocialViewVisibilityParams Params { get; set; }
        
		public override void Execute()
		{
			switch (Params.Action)
			{
				case SocialViewLayerAction.Hide:
					Controller.Hide();
					break;

				case SocialViewLayerAction.Show:
					Controller.Show(Params.TelemetryOverride);
					break;

				case SocialViewLayerAction.Toggle:
					Controller.ToggleVisibility(Params.TelemetryOverride);
					break;
			}
		}

	}
}
