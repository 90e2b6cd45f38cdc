/*
 * Fills the card color description screen on register. It lists every hero whose colors include
 * the view's color as icon images, translates the description label for that color, and refreshes
 * the color visuals. Dismissal pops the screen by its fixed name. The view's CardColor must be set
 * before the mediator registers, since all three steps read it.
 */
using System.Collections.Generic;
using UnityEngine;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.UI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BravoNor.HeroSelect
{
	public class CardColorDescriptionScreenViewMediator : Mediator
	{
		[Inject]
		public CardColorDescriptionScreenView View { private get; set; }

		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public HeroDataService HeroDataService { private get; set; }

		[Inject]
		public ResourceLoader ResourceLoader { private get; set; }

		public override void OnRegister()
		{
			View.DismissSignal.AddListener(OnDismiss);
			SetupHeroColorImages();
			// The enum's integer value picks the label; a color whose value is 2 uses
			// DescriptionLabels[2].
			string desription = LocalizationMapper.TranslateString(View.DescriptionLabels[(int)View.CardColor]);
			View.SetDescription(desription);
			View.UpdateView();
		}

		public override void OnRemove()
		{
			View.DismissSignal.RemoveListener(OnDismiss);
		}

		void SetupHeroColorImages()
		{
			var allHeroIds = HeroDataService.GetAllHeroIds();
			var associatedHeroIds = new List<string>();
			foreach (var heroId in allHeroIds)
			{
				var heroConfig = HeroDataService.GetHero(heroId);
				var heroColors = CardColorUtils.GetColors(heroConfig.Colors);
				if (heroColors.Contains(View.CardColor))
				{
					associatedHeroIds.Add(heroId);
				}
			}

			// One icon per matching hero, cloned from the template with that hero's small icon
			// sprite, in the order GetAllHeroIds returns.
			Image[] heroImages = new Image[associatedHeroIds.Count];
			for (int i = 0; i < associatedHeroIds.Count; i++)
			{
				var heroId = associatedHeroIds[i];
				var heroImage = Object.Instantiate(View.IconTemplate);
				heroImage.sprite = HeroResourceLoader.LoadSmallIconSpriteForHero(ResourceLoader, heroId);
				heroImages[i] = heroImage;
			}
			View.SetHeroIcons(heroImages);
		}

		void OnDismiss()
		{
			// The fixed name works only if the screen was pushed as CardColorDescriptionScreen.
			ScreenLoader.PopScreenByName("CardColorDescriptionScreen");
		}
	}
}
