/*
 * Sets display text and toggles automatic resizing.
 */
namespace BravoNor.Common
{
	public interface SettableText
	{
		void SetText(string text);
		void ToggleAutoResize(bool isEnabled);
	}
}
