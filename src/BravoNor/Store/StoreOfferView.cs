/*
 * Unity view that renders one StoreOffer. It sets the heading, description and colors, and shows
 * or hides the optional adornment groups depending on whether their text is present. It also keeps
 * a SKU string that is dispatched through MoreInfoClickedForSkuSignal when the more-info button is
 * tapped.
 */
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Store
{
	public class StoreOfferView : View
	{
		public const float HEIGHT = 200f;

		public BuyButtonClickedForSkuSignal BuyButtonClickedForSkuSignal;

		public strange.extensions.signal.impl.Signal<string> MoreInfoClickedForSkuSignal;
		public Transform ImageParent;
		public Image BackgroundImage;

		public Image HeadingImage;
		public TextMeshProUGUI Heading;
		public TextMeshProUGUI Description;

		public GameObject  AngledBanner;
		public TextMeshProUGUI AngledBannerText;

		public GameObject SpecialOfferParent;
		public TextMeshProUGUI SpecialOfferText;

		public GameObject SmallAdornmentParent;
		public TextMeshProUGUI SmallAdornmentText;

		private string MoreInfoSku;

		public void SetData(StoreOffer data)
		{
			Heading.text = data.Heading;

			// A null color leaves the image's current color unchanged.
			HeadingImage.color = data.HeadingColor ?? HeadingImage.color;

			BackgroundImage.color = data.BackgroundColor ?? BackgroundImage.color;

			Description.text = data.Description;

			SetupTextWithParentAdornment (data.SpecialOfferText, SpecialOfferParent, SpecialOfferText);

			SetupTextWithParentAdornment (data.SmallAdornmentText, SmallAdornmentParent, SmallAdornmentText);
		}

		/// <summary>
		/// Empty text hides the parent group. Non-empty text is written and the group is shown. A
		/// missing parent or text component is simply skipped.
		/// </summary>
		private void SetupTextWithParentAdornment(string text, GameObject parent, TextMeshProUGUI textComponent)
		{
			if (string.IsNullOrEmpty (text)) 
			{
				if (null != parent)
				{
					parent.SetActive (false);
				}
			} 
			else
			{
				if (null != textComponent)
				{
					textComponent.text = text;
				}
				if (null != parent)
				{
					parent.SetActive(true);
				}
			}
		}

		public void SetMoreInfoSku(string sku)
		{
			MoreInfoSku = sku;
		}

		/// <summary>
		/// This dispatches whatever SKU was last set, which is null if SetMoreInfoSku was never
		/// called. Nothing is dispatched when no signal is assigned.
		/// </summary>
		public void MoreInfoButtonTapped()
		{
			if (MoreInfoClickedForSkuSignal != null)
			{
				MoreInfoClickedForSkuSignal.Dispatch(MoreInfoSku);
			}
		}
	}
}
