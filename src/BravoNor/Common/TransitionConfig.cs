/*
 * One rule that pairs a from-screen name and a to-screen name with a view type key.
 */
namespace BravoNor.Common
{
	public class TransitionConfig
	{
		public string CurrentScreen;
		public string NextScreen;
		public string ViewType;

		public TransitionConfig(string currentScreen, string nextScreen, string viewType)
		{
			CurrentScreen = currentScreen;
			NextScreen = nextScreen;
			ViewType = viewType;
		}

		/// <summary>
		/// Exact, case-sensitive match on both names; a null name matches only null.
		/// </summary>
		public bool Matches(string currentScreen, string nextScreen)
		{
			return CurrentScreen == currentScreen && NextScreen == nextScreen;
		}
	}
}
