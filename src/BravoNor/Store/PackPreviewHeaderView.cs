/*
 * Header row with left, centre and right localized labels and an icon. A null label, key or icon
 * is skipped, so a prefab can omit any of them.
 */
using BravoNor.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Store
{
	public class PackPreviewHeaderView : MonoBehaviour
	{
		public LocalizedTextSetter LeftHeaderLabel;

		public LocalizedTextSetter CenterHeaderLabel;

		public LocalizedTextSetter RightHeaderLabel;

		public Image Icon;

		public void SetLeftHeader(string localizationKey)
		{
			SetHeaderText(LeftHeaderLabel, localizationKey);
		}

		public void SetCenterHeader(string localizationKey)
		{
			SetHeaderText(CenterHeaderLabel, localizationKey);
		}

		public void SetRightHeader(string localizationKey)
		{
			SetHeaderText(RightHeaderLabel, localizationKey);
		}

		private void SetHeaderText(LocalizedTextSetter textSetter, string localizationKey)
		{
			// A null key leaves the label's existing text untouched.
			if (textSetter != null && localizationKey != null)
			{
				// Sets the text from the key and then stores the key on the setter.
				textSetter.SetText(localizationKey);
				textSetter.SetKey(localizationKey);
			}
		}

		public void SetIcon(Sprite sprite)
		{
			if (Icon != null)
			{
				Icon.sprite = sprite;
			}
		}
	}
}
