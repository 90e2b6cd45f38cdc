/*
 * Static layout helpers. One sizes a background image to fit its text plus padding, and the other
 * places a tap-to-continue element relative to that background's height. Both do nothing when
 * either argument is null.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace BravoNor.Utilities
{
	public class BackgroundAdjuster
	{
		public static void AdjustBackgroundRectTransform(Image background, TextMeshProUGUI textField, float textPadding)
		{
			if (null != background && null != textField)
			{
				Rect rect = background.rectTransform.rect;
				rect.height = textField.rectTransform.rect.height + textPadding;
				// Only the height changes; the width is kept from the current rect.
				background.rectTransform.sizeDelta = new Vector2(rect.width, rect.height);
			}
		}

		public static void AdjustTapToContinueText(Image background, GameObject tapToContinueUi, Vector2 offset)
		{
			if (null != background && null != tapToContinueUi)
			{
				RectTransform tapToContinueTransform = (RectTransform)tapToContinueUi.transform;
				float backgroundHeight = background.rectTransform.sizeDelta.y;
				Vector3 localPosition = tapToContinueTransform.localPosition;
				// The y position is half the background height plus offset.y, negated. For a
				// height of 200 and offset.y of 20, y = -(100 + 20) = -120.
				float yPosition = (backgroundHeight / 2f + offset.y) * -1f;

				localPosition.x = offset.x;
				localPosition.y = yPosition;
				tapToContinueTransform.localPosition = localPosition;
			}
		}
	}
}
