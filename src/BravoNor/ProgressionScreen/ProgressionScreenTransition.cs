/*
 * Screen transition with a setup step for the next screen and a start call.
 */
namespace BravoNor.ProgressionScreen
{
	public interface ProgressionScreenTransition
	{
		void SetupNextScreen();
		void Start();
	}
}
