// Stands in for the Windows touch keyboard helper (VirtualKeyboardWindows.VirtualKeyboard): this
// machine has no touch keyboard, so showing and hiding only record whether it was asked to show.
namespace VirtualKeyboardWindows
{
	public class VirtualKeyboard
	{
		public bool Shown { get; private set; }

		public void ShowTouchKeyboard()
		{
			Shown = true;
		}

		public void HideTouchKeyboard()
		{
			Shown = false;
		}
	}
}
