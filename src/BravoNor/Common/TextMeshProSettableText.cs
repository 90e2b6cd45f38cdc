/*
 * SettableText adapter for a TextMeshPro: text is assigned directly, and auto-resize maps to
 * enableAutoSizing.
 */
using TMPro;

namespace BravoNor.Common
{
	public class TextMeshProSettableText : SettableText
	{
		private readonly TextMeshPro Target;

		public TextMeshProSettableText(TextMeshPro target)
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
