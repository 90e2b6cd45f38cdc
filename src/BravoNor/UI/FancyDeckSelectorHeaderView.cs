/*
 * Header widget for one hero in the deck selector, whose setters skip any reference left
 * unassigned. Badges, lock icon and desaturation are toggled independently, and taps are forwarded
 * through OnTappedSignal.
 */
using BravoNor.Common;
using BravoNor.UI;

using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

using TMPro;

using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
	public class FancyDeckSelectorHeaderView : MonoBehaviour
	{
		public Image HeroIcon;
		public Image FirstClassIcon;
		public Image SecondClassIcon;
		public Image BackgroundImage;

		// Names //
		public TextMeshProUGUI HeroNameLabel;

		// Desaturation State //
		public Material DefaultMaterial;
		public Material FullDesaturationMaterial;

		// Badging //
		public GameObject OneMatchBadging;
		public TextMeshProUGUI OneMatchLabel;
		public GameObject TwoMatchBadging;
		public TextMeshProUGUI TwoMatchLabel;
		public GameObject LockIcon;

		public Signal OnTappedSignal = new Signal();

		public void SetHeroIcon(Sprite heroIcon)
		{
			if ( HeroIcon != null )
			{
				HeroIcon.sprite = heroIcon;
			}
		}

		public void SetClassIcons(Sprite firstClassIcon, Sprite secondClassIcon)
		{
			if ( FirstClassIcon != null )
			{
				FirstClassIcon.sprite = firstClassIcon;
			}
			if ( SecondClassIcon != null )
			{
				SecondClassIcon.sprite = secondClassIcon;
			}
		}

		public void SetHeroName(string heroName)
		{
			if ( HeroNameLabel != null )
			{
				HeroNameLabel.text = heroName;
			}
		}

		/// <summary>
		/// Count 1 shows only the one-match badge and count 2 only the two-match badge, while any
		/// other count hides both. The label is the amount followed by x, so 2 gives "2x".
		/// </summary>
		public void SetMultiplierCount(int count, float multiplierAmount)
		{
			if ( OneMatchBadging != null )
			{
				bool active = count == 1;
				OneMatchBadging.SetActive(active);
				if ( active && OneMatchLabel != null )
				{
					OneMatchLabel.text = multiplierAmount + "x";
				}
			}

			if ( TwoMatchBadging != null )
			{
				bool active = count == 2;
				TwoMatchBadging.SetActive(active);
				if ( active && TwoMatchLabel != null )
				{
					TwoMatchLabel.text = multiplierAmount + "x";
				}
			}
		}

		public void SetMultiplierAvailability(bool isAvailable)
		{
			SetMaterialOnEventBadging(OneMatchBadging, isAvailable);
			SetMaterialOnEventBadging(TwoMatchBadging, isAvailable);
		}

		/// <summary>
		/// Swaps the material on every Image found under the badge root: the default material when
		/// available, the desaturation material when not.
		/// </summary>
		private void SetMaterialOnEventBadging(GameObject rootGobj, bool isAvailable)
		{
			if ( rootGobj != null )
			{
				var images = rootGobj.GetComponentsInChildren<Image>();
				foreach ( var image in images )
				{
					image.material = isAvailable ? DefaultMaterial : FullDesaturationMaterial;
				}
			}
		}

		public void SetLocked(bool isLocked)
		{
			if ( LockIcon != null )
			{
				LockIcon.SetActive(isLocked);
			}
		}

		/// <summary>
		/// Unlike the other setters this has no null check, and it toggles the header's own
		/// GameObject.
		/// </summary>
		public void SetHidden(bool hidden)
		{
			this.gameObject.SetActive(!hidden);
		}

		/// <summary>
		/// Only the background changes. Icons keep their materials, and the badge materials are set
		/// separately by SetMultiplierAvailability.
		/// </summary>
		public void SetDesaturated(bool isDesaturated)
		{
			if ( BackgroundImage != null )
			{
				BackgroundImage.material = isDesaturated ? FullDesaturationMaterial : DefaultMaterial;
			}
		}

		public void SignalOnTapped()
		{
			OnTappedSignal.Dispatch();
		}
	}
}
