/*
 * SettableText adapter that sends text through SetTextFromTaggedText; auto-resize requests are
 * accepted and ignored.
 */
using BravoNor.UI;

namespace BravoNor.Common
{
	public class TaggedTextViewSettableText : SettableText
	{
		private readonly TaggedTextView Target;

		public TaggedTextViewSettableText(TaggedTextView target)
		{
			Target = target;
		}

		public void SetText(string text)
		{
			Target.SetTextFromTaggedText(text);
		}

		public void ToggleAutoResize(bool isEnabled)
		{
		}
	}
}
