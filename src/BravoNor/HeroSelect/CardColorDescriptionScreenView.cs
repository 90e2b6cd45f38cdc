/*
 * Card color description screen: the mediator sets the color, description text and hero icons, and
 * UpdateView pushes the stored color to the sprite and both frames. The dismiss handler only
 * raises DismissSignal; popping is left to the mediator.
 */
using System.Collections.Generic;
using BravoNor.CardInspection;
using BravoNor.Engine.Components;
using TMPro;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using UnityEngine;
using strange.extensions.signal.impl;

namespace BravoNor.HeroSelect
{
	public class CardColorDescriptionScreenView : View
	{
		/// <summary>
		/// The mediator indexes this list by the integer value of CardColor, so its order must
		/// follow the enum's values.
		/// </summary>
		public List<string> DescriptionLabels = new List<string>();
		public CardInspectionColorSpriteView SpriteView;
		public CardInspectionColorColorizeImageView FrameLeft;
		public CardInspectionColorColorizeImageView FrameRight;
		public TextMeshProUGUI Text;
		public Image IconTemplate;
		public RectTransform Layout;
		public Signal DismissSignal = new Signal();

		public CardColor CardColor;

		/// <summary>
		/// Reparents each icon into the layout, keeping local transform values, then marks the
		/// layout for rebuild so the positions update.
		/// </summary>
		public void SetHeroIcons(Image[] icons)
		{
			foreach (var icon in icons)
			{
				icon.transform.SetParent(Layout,false);
			}
			LayoutRebuilder.MarkLayoutForRebuild(Layout);
		}

		public void SetDescription(string description)
		{
			Text.text = description;
		}

		public void SetCardColor(CardColor color)
		{
			CardColor = color;
		}

		public void UpdateView()
		{
			SpriteView.SetCardColor(CardColor);
			FrameLeft.SetCardColor(CardColor);
			FrameRight.SetCardColor(CardColor);
		}

		public void OnDismiss()
		{
			DismissSignal.Dispatch();
		}
	}
}
