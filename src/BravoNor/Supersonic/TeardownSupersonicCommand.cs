/*
 * Runs when the context is torn down. It logs a debug line and calls the client's HandleDisabled,
 * the same call made when the ad root object is disabled.
 */
using BravoNor.Application;
using BravoNor.Engine;

namespace BravoNor.Supersonic
{
	public class TeardownSupersonicCommand : HeroesCommand
	{
		[Inject]
		public ISupersonicClient SupersonicClient { private get; set; }
		
		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		public override void Execute()
		{
			ChannelLogger.LogDebug("ADS", "Disabling Supersonic events since the context is being torn down.");
			SupersonicClient.HandleDisabled();
		}
	}
}
