/*
 * Stops the log history controller first, then instantiates and fills the upload log screen.
 */
using BravoNor.Application;
using strange.extensions.command.impl;

namespace BravoNor.Common
{
	public class ShowUploadLogScreenCommand : Command
	{
		[Inject]
		public LogHistoryController FileLogController { private get; set; }

		[Inject]
		public LogViewShower ViewShower { private get; set; }

		public override void Execute()
		{
			FileLogController.Stop();
			ViewShower.Show();
		}
	}
}
