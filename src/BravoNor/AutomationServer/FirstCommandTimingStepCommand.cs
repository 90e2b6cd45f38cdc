using BravoNor.Application;

namespace BravoNor.AutomationServer
{
	/// <summary>
	/// First step of the boot chain: records that the first command ran.
	/// </summary>
	public class FirstCommandTimingStepCommand : TimedCommand
	{
		[Inject]
		public AutomationTimeRecorder TimeRecorder { private get; set; }

		protected override void OnExecute()
		{
			TimeRecorder.RecordTimingStep(TimingStep.FirstCommand);
		}
	}
}
