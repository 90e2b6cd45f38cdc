/*
 * Connects a TaggedTextView to the text services. A localization key is translated by
 * LocalizationMapper, then all text passes through InlineTextTagConverter and is written with
 * SetTextDirect. On register the mediator subscribes to the view's signals and then applies any
 * text the view stored earlier. It clears that text afterwards so it is not applied again.
 */
using strange.extensions.mediation.impl;
using BravoNor.Utilities;

namespace BravoNor.UI
{
	public class TaggedTextViewMediator : Mediator
	{
		[Inject]
		public TaggedTextView View { private get; set; }

		[Inject]
		public InlineTextTagConverter InlineTextTagConverter { private get; set; }

		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }

		public TaggedTextViewMediator()
		{
			
		}

		public override void OnRegister()
		{
			View.OnLocalizationKeySet.AddListener(HandleSetTextFromLocalizationKey);
			View.OnTaggedTextSet.AddListener(HandleSetTextFromTaggedText);

			ResolvePendingText();
		}

		private void ResolvePendingText()
		{
			if (View.HasPendingText())
			{
				if (View.IsPendingTextLocalizationKey())
				{
					HandleSetTextFromLocalizationKey(View.GetPendingText());
				}
				else
				{
					HandleSetTextFromTaggedText(View.GetPendingText());
				}

				View.ClearPendingText();
			}
		}

		private void HandleSetTextFromLocalizationKey(string key)
		{
			string localizedString = LocalizationMapper.TranslateString(key);

			// Translated text goes through the same tag conversion, so localized strings can carry
			// inline tags too.
			HandleSetTextFromTaggedText(localizedString);
		}

		private void HandleSetTextFromTaggedText(string taggedText)
		{
			string convertedString = InlineTextTagConverter.Convert(taggedText);

			View.SetTextDirect(convertedString);
		}
	}
}
