/*
 * Serializable timing and layout settings for draw animations. It also holds the arithmetic that
 * spreads a group of drawn cards into centred rows and staggers their idle times.
 */
using System;
using UnityEngine;

namespace BravoNor.Game
{
    [Serializable]
    public class RegularDrawCardAnimationProperties
    {
        public Vector3 StartScale = new Vector3(0.5f, 0.5f, 0.5f);
        public Vector3 StartPosition = new Vector3(0f, -1.73f, -5);
        public float IntroTime = 0.5f;
        public float AnimateToHandTime = 0.5f;
        public LeanTweenType AnimateToHandCurve = LeanTweenType.easeOutQuint;
        public float DelayBetweenCards = .5f;
        public float InitialDelay = 0.3f;
        public float HeraldIdleTime = 0.1f;
        public int MaxCardsPerRow = 3;
        public float CardCellWidth = 3.5f;
        public float CardCellHeight = 2.8f;
        public float CardCellDepth = 0.5f;
        public float AdditionalIdleTimePerCard = .2f;

        /// <summary>
        /// Example with five cards and the defaults: rows hold three, so index 4 is in row 1 with
        /// one other card. Its x is -1.75 + 3.5 = 1.75; totalRows is 5 / 3 = 1, so y is 1.4 - 2.8 =
        /// -1.4; z is 4 × 0.5 = 2. Because totalRows uses integer division, a single full row of
        /// three also gets y = 1.4.
        /// </summary>
        public Vector3 GetPositionOffset(int index, int count)
        {
            // max cards per row could be smaller if the group size is small
            int maxCardsPerRow = GetMaxCardsPerRow(count);
            int row = index / maxCardsPerRow;
            int firstCardInRow = row*maxCardsPerRow;
            int numCardsInRow = Math.Min(count - firstCardInRow, maxCardsPerRow);
            int positionWithinRow = index - firstCardInRow;
            
            // width position
            float rowWidth = CardCellWidth * (numCardsInRow - 1);
            float halfWidth = rowWidth * -.5f;
            float xPosition = halfWidth + positionWithinRow * CardCellWidth;

            // rows for multi-row animations
            int totalRows = (count / maxCardsPerRow);
            float topRow = totalRows * CardCellHeight * .5f;
            float yPosition = topRow - row*CardCellHeight;

            // z is just a layering thing so overlapping cards are going in order
            float zPosition = index * CardCellDepth;

            return new Vector3(xPosition, yPosition, zPosition);
        }

        private int GetMaxCardsPerRow(int count)
        {
            if (count <= MaxCardsPerRow)
            {
                return count;
            }
            
            // Halves the group, rounding up, and caps the result at MaxCardsPerRow: four cards
            // give rows of two, and seven give four, capped to three.
            int rowSize = (count + (count % 2)) / 2;
            
            return Math.Min(rowSize, MaxCardsPerRow);
        }

        public float GetAdditionalIdleTime(int index, int count)
        {
            // Counts the cards after this index: with three cards, index 0 gets 2 × 0.2 = 0.4
            // seconds and the last gets 0.
            int numCardsAbove = count - index - 1;
            return numCardsAbove * AdditionalIdleTimePerCard;
        }
    }
}
