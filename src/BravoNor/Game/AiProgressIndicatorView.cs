/*
 * Shows the AI's thinking state as a thought bubble. Fill progress is accepted but not displayed,
 * and Overlaps always returns false.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Game
{
	public class AiProgressIndicatorView : View, ViewObject
	{
		public ThoughtBubbleView ThoughtBubble;

		public void SetVisibility(bool visible)
		{
			ThoughtBubble.SetIsVisible(visible);
		}

		public void SetFillPercentage(float percentage)
		{
		}

		public GameObject GetGameObject()
		{
			return gameObject;
		}

		public bool Overlaps(Vector2 point)
		{
			return false;
		}
	}
}
