using BravoNor.Application;
using BravoNor.AutomationServer;

namespace BravoNor.Game
{
	/// <summary>
	/// Records the GameEnd timing step for test automation.
	/// </summary>
	public class GameEndTimingStepCommand : HeroesCommand
	{
		[Inject]
		public AutomationTimeRecorder TimeRecorder { private get; set; }

		public override void Execute()
		{
			TimeRecorder.RecordTimingStep(TimingStep.GameEnd);
		}
	}
}
