// Stands in for the Windows touch keyboard helper (VirtualKeyboardWindows.VirtualKeyboard): this
// machine has no touch keyboard, so showing and hiding it do nothing.
namespace VirtualKeyboardWindows
{
	public class VirtualKeyboard
	{
		public void ShowTouchKeyboard()
		{
		}

		public void HideTouchKeyboard()
		{
		}
	}
}
