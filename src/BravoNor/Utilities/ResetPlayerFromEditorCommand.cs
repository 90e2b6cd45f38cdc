/*
 * Resets the local player: wipes all stored preferences but keeps the saved log levels, then
 * generates a new identifier and dispatches IdentityChangedSignal.
 */
using BravoNor.Identity;
using BravoNor.Application;
using BravoNor.Engine;

namespace BravoNor.Utilities
{
	public class ResetPlayerFromEditorCommand : HeroesCommand
	{
		[Inject]
		public UnityEditorIdentityGenerator UnityEditorIdentityGenerator { private get; set; }

		[Inject]
		public IdentityChangedSignal IdentityChangedSignal { private get; set; }
		
		[Inject]
		public PlayerPrefsProvider PlayerPrefsProvider { private get; set; }

		[Inject]
		public LogLevelChanger ChannelLogger { private get; set; }

		public override void Execute()
		{
			// Log levels are read before DeleteAll, which would otherwise erase them.
			var logLevels = ChannelLogger.GetSavedLogLevels();

			PlayerPrefsProvider.DeleteAll();

			ChannelLogger.SetAndSaveLogLevels( logLevels );

			UnityEditorIdentityGenerator.GenerateNewIdentifier();
			IdentityChangedSignal.Dispatch();
		}
	}
}
