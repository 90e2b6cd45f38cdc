// ReSharper disable InconsistentNaming
namespace BravoNor.Common
{
	/// <summary>
	/// Keys for transition views. A TransitionConfig ViewType must equal one of them exactly, or
	/// GetView falls back to the synchronous view.
	/// </summary>
	public class ScreenTransitionType
	{
		public const string FADE_TO_BLACK = "FadeToBlack";
		public const string FADE_TO_BLACK_WITH_LOADER = "FadeToBlackWithLoader";
		public const string VERSUS_SCREEN = "VersusScreen";
		public const string NETWORK_SPINNER = "NetworkSpinner";
	}
}
