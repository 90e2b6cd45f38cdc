/*
 * SettableText adapter for a UI TextMeshProUGUI: text is assigned directly, and auto-resize
 * toggles enableAutoSizing.
 */
using TMPro;

namespace BravoNor.Common
{
	public class TextMeshProUguiSettableText : SettableText
	{
		private readonly TextMeshProUGUI Target;

		public TextMeshProUguiSettableText(TextMeshProUGUI target)
		{
			Target = target;
		}

		public void SetText(string text)
		{
			Target.text = text;
		}

		public void ToggleAutoResize(bool isEnabled)
		{
			Target.enableAutoSizing = isEnabled;
		}
	}
}
