using BravoNor.Application;
using BravoNor.AutomationServer;

namespace BravoNor.Game
{
	/// <summary>
	/// Records the GameStart timing step for test automation.
	/// </summary>
	public class GameStartTimingStepCommand : HeroesCommand
	{
		[Inject]
		public AutomationTimeRecorder TimeRecorder { private get; set; }

		public override void Execute()
		{
			TimeRecorder.RecordTimingStep(TimingStep.GameStart);
		}
	}
}
