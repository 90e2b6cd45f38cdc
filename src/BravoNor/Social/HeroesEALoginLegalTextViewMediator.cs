/*
 * Opens the privacy legal page, built for the current locale, when the legal text's privacy link
 * is tapped; any other link id only logs a warning.
 */
namespace BravoNor.Social
{
	using SelviVik.SettingsScreen;
	using BravoNor.Common;
	using BravoNor.Engine;
	using BravoNor.Utilities;
	using strange.extensions.mediation.impl;
	using UnityEngine;

	public class HeroesEALoginLegalTextViewMediator : Mediator
	{
		private const string PRIVACY_NAME = "privacy";

		[Inject] public HeroesEALoginLegalTextView View { private get; set; }
		[Inject] public LocaleProvider LocaleProvider { private get; set; }
		[Inject] public ChannelLogger ChannelLogger { private get; set; }

		public override void OnRegister()
		{
			View.LinkTapped.AddListener(HandleLinkTapped);
		}

		public override void OnRemove()
		{
			View.LinkTapped.RemoveListener(HandleLinkTapped);
		}

		private void HandleLinkTapped(string linkNameHash)
		{
			string url = string.Empty;

			// The tapped id must equal privacy exactly; any other id leaves url empty, which takes
			// the warning branch.
			if (linkNameHash == PRIVACY_NAME)
			{
				url = LegalUrlBuilder.GetLegalDocUrl(LegalUrlBuilder.LegalWebDoc.Privacy, LocaleProvider);
			}

			if (!string.IsNullOrEmpty(url))
			{
				WebUtils.OpenURL(url);
			}
			else
			{
				ChannelLogger.LogWarning("LOC", "Attempted to open unknown link in EA Login Screen");
			}
		}
	}
}
