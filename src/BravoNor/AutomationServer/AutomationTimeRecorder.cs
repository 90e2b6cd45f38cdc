/*
 * Records timings from a float start time, either for a screen transition, a named span, or a
 * fixed TimingStep. GetCurrentTime returns a float of the same type as those startTime parameters.
 */
namespace BravoNor.AutomationServer
{
	public interface AutomationTimeRecorder
	{
		void RecordTransitionTime(ScreenRequest request, float startTime);
		void RecordTime(string name, float startTime);
		void RecordTimingStep(TimingStep step);
		float GetCurrentTime();
	}

	public enum TimingStep
	{
		AppStart,
		FirstCommand,
		InitScreen,
		AgeGate,
		Prologue,
		GameStart,
		GameEnd,
		PostGameScreen,
		LandingScreen,
		ProgressionScreen,
		PackOpening,
		DeckEditor,
		QuestScreen
	}
}
