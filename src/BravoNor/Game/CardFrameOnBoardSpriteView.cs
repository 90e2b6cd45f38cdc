/*
 * Sets the front and back base sprites under a card on the board to match its lane, taking each
 * pair of sprites from a CardFrameOnBoardSprites asset.
 */
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.Game
{
	public class CardFrameOnBoardSpriteView
	{
		readonly CardFrameOnBoardSprites OnBoardSprites;
		readonly SpriteRenderer BaseFrontSpriteRenderer;
		readonly SpriteRenderer BaseBackSpriteRenderer;

		public CardFrameOnBoardSpriteView(
			CardFrameOnBoardSprites onboardSprites,
			SpriteRenderer frontRenderer,
			SpriteRenderer backRenderer)
		{
			OnBoardSprites = onboardSprites;
			BaseFrontSpriteRenderer = frontRenderer;
			BaseBackSpriteRenderer = backRenderer;
		}

		public void SetGroundSprite(LaneType laneType)
		{
			// With either base renderer missing, this does nothing, so frames without base art can
			// still receive lane changes.
			if (BaseBackSpriteRenderer == null || BaseFrontSpriteRenderer == null) { return; }

			switch (laneType)
			{
				case LaneType.Highground:
					BaseBackSpriteRenderer.sprite = OnBoardSprites.HighgroundBaseBackSprite;
					BaseFrontSpriteRenderer.sprite = OnBoardSprites.HighgroundBaseFrontSprite;
					break;

				case LaneType.Water:
					BaseBackSpriteRenderer.sprite = OnBoardSprites.WaterBaseBackSprite;
					BaseFrontSpriteRenderer.sprite = OnBoardSprites.WaterBaseFrontSprite;
					break;

				// Any lane other than highground or water falls back to the grass pair.
				default:
					BaseBackSpriteRenderer.sprite = OnBoardSprites.GrassBaseBackSprite;
					BaseFrontSpriteRenderer.sprite = OnBoardSprites.GrassBaseFrontSprite;
					break;
			}
		}
	}
}
