/*
 * Builds the card reward view. One prefab is instantiated twice, once under the main attach point
 * and once under the overlay attach point. A shared frame configuration is then applied to
 * whichever copies exist. The view also creates the card controller that drives it.
 */
using BravoNor.UI;
using UnityEngine;

namespace BravoNor.GameOver
{
	public class GameOverCardRewardsPresentationView : GameOverRewardsBasePresentationView
	{
		public CollectionCardFrameView CardFramePrefab;
		public RectTransform CardFrameAttachPoint;
		public RectTransform OverlayCardFrameAttachPoint;

		private CollectionCardFrameView CardFrame;
		private CollectionCardFrameView OverlayCardFrame;

		public void InstantiateAndAttachCardFrames()
		{
			// Object.Destroy on the frame's GameObject removes the whole frame, so a repeat
			// call replaces the old frame.
			if (CardFrame != null)
				Object.Destroy(CardFrame.gameObject);
			
			CardFrame = Object.Instantiate(CardFramePrefab);
			CardFrame.gameObject.transform.SetParent(CardFrameAttachPoint, false);
			
			if (OverlayCardFrame != null)
				Object.Destroy(OverlayCardFrame.gameObject);

			OverlayCardFrame = Object.Instantiate(CardFramePrefab);
			OverlayCardFrame.gameObject.transform.SetParent(OverlayCardFrameAttachPoint, false);
		}

		/// <summary>
		/// A frame that has not been instantiated yet is skipped, so calling this before
		/// InstantiateAndAttachCardFrames configures nothing.
		/// </summary>
		public void SetCardFrameConfig(ref CollectionCardFrameViewConfiguration viewConfig)
		{
			if (CardFrame != null)
				viewConfig.Apply(CardFrame);

			if (OverlayCardFrame != null)
				viewConfig.Apply(OverlayCardFrame);
		}

		public override GameOverRewardPresentationController CreateController()
		{
			return new GameOverCardRewardsPresentationController();
		}
	}
}
