/*
 * Command that calls ProgressiveRegistrationRecorder.RecordIfRequired, which decides whether a
 * recording is needed.
 */
using strange.extensions.command.impl;

namespace BravoNor.Identity
{
	public class CheckForProgressiveRegistrationRecording : Command
	{
		[Inject]
		public ProgressiveRegistrationRecorder ProgressiveRegistrationRecorder
		{
			private get;
			set;
		}

		public override void Execute()
		{
			ProgressiveRegistrationRecorder.RecordIfRequired();
		}
	}
}
