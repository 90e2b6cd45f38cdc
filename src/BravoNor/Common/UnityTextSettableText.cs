/*
 * SettableText adapter for a Unity UI Text: text is assigned directly, and auto-resize maps to
 * resizeTextForBestFit.
 */
using UnityEngine.UI;

namespace BravoNor.Common
{
	public class UnityTextSettableText : SettableText
	{
		private readonly Text Target;

		public UnityTextSettableText(Text target)
		{
			Target = target;
		}

		public void SetText(string text)
		{
			Target.text = text;
		}

		public void ToggleAutoResize(bool isEnabled)
		{
			Target.resizeTextForBestFit = isEnabled;
		}
	}
}
