/*
 * Reports full-screen state plus screen width and height as integers.
 */
namespace BravoNor.Common
{
	public interface IScreenPropertiesProvider
	{
		bool IsFullScreen { get; }
		int ScreenWidth { get; }
		int ScreenHeight { get; }
	}
}
