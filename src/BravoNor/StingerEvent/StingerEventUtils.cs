/*
 * IStingerEventUtils implementation in which setup does nothing and IsStingerEventActive always
 * returns false.
 */
namespace BravoNor.StingerEvent {
	using BravoNor.ProgressionScreen;

	public class StingerEventUtils : IStingerEventUtils {
		public void SetupStingerEventProgressionScreenView(ProgressionScreenView view) {
		}

		public bool IsStingerEventActive() {
			return false;
		}
	}
}
