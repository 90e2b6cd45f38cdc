/*
 * Keeps the hand's card views in an ordered list and splits them into one or two HandRow objects,
 * then sets each row's position and scale from the injected positioning info provider. AddCard and
 * RemoveCard both rebuild the rows from the list and then re-run UpdatePositioning, so list order
 * decides which row and slot each card gets. Position, scale and nearest-card queries read from
 * those rows, so they reflect the last rebuild. SetSelectedCard picks the row that nearest-card
 * lookups search.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Game
{
    public class HandPositioner
    {
        private readonly HandViewPositioningInfoProvider ViewPositioningInfo;
        private HandRow InteractiveRow;
        private readonly HandRow TopRow = new HandRow();
        private readonly HandRow BottomRow = new HandRow();
        public readonly List<CardView> Cards = new List<CardView>(10);

        public HandPositioner(HandViewPositioningInfoProvider view)
        {
            this.ViewPositioningInfo = view;
        }

        public void AddCard(CardView card)
        {
            AddCardToList(card);
            DistributeCardsToRows();
            UpdatePositioning();
        }

        private void AddCardToList(CardView card)
        {
            // The card goes to the middle only when the hand is already multi-row and the new
            // count will be odd. For example, with 8 cards it is inserted at index 8/2 = 4, so it
            // lands on the boundary of the rows that the rebuild creates.
            if (ShouldInsertCardInMiddleOfHand())
            {
                var middle = Cards.Count / 2;
                Cards.Insert(middle, card);
            }
            else
            {
                Cards.Add(card);
            }
        }

        private bool ShouldInsertCardInMiddleOfHand()
        {
            var numCardsIfCardIsAdded = Cards.Count + 1;
            // IsMultiRow is checked against the count before the add, so the card that first
            // pushes the hand past the single-row maximum is still appended at the end.
            return IsMultiRow() && numCardsIfCardIsAdded % 2 > 0;
        }

        private void DistributeCardsToRows()
        {
            // Both rows are emptied and refilled on every change, so the rows never hold a card
            // the list does not.
            TopRow.RemoveAllCards();
            BottomRow.RemoveAllCards();
            if (IsMultiRow())
            {
                var rowDividingIndex = GetRowDividingIndex();
                TopRow.AddCardsUpTo(Cards, rowDividingIndex);
                BottomRow.AddCardsFrom(Cards, rowDividingIndex);
            }
            else
            {
                TopRow.AddAllCards(Cards);
            }
        }

        public bool IsMultiRow()
        {
            return Cards.Count > ViewPositioningInfo.GetMaxCardsInSingleRow();
        }

        /// <summary>
        /// The split rounds up, so the top row gets any extra card: 9 cards give (9+1)/2 = 5 on top
        /// and 4 below, and 10 cards give 5 and 5.
        /// </summary>
        private int GetRowDividingIndex()
        {
            return (Cards.Count + 1) / 2;
        }

        /// <summary>
        /// This uses the same dividing index as DistributeCardsToRows, so it matches a card's row
        /// only while the count is unchanged since the last rebuild. An index of -1 from a failed
        /// lookup maps to TopRow.
        /// </summary>
        private HandRow GetRowAt(int cardIndex)
        {
            if (IsMultiRow())
            {
                var rowDividingIndex = GetRowDividingIndex();
                return cardIndex < rowDividingIndex ? TopRow : BottomRow;
            }

            return TopRow;
        }

        public void RemoveCard(CardView card)
        {
            Cards.Remove(card);
            DistributeCardsToRows();
            UpdatePositioning();
        }

        /// <summary>
        /// Unlike AddCard and RemoveCard, this does not re-run UpdatePositioning.
        /// </summary>
        public void RemoveAllCards()
        {
            Cards.Clear();
            TopRow.RemoveAllCards();
            BottomRow.RemoveAllCards();
        }

        public void UpdatePositioning()
        {
            var isMultiRow = IsMultiRow();
            if (!isMultiRow)
            {
                TopRow.Position = ViewPositioningInfo.GetPosition();
                TopRow.SetValuesForSingleRow(ViewPositioningInfo);
            }
            else
            {
                // Above GetMaxCardsBeforeSmallerScale cards, both rows switch to the smaller scale
                // and the gap between them uses the small row height.
                var useSmallerScale = Cards.Count > ViewPositioningInfo.GetMaxCardsBeforeSmallerScale();
                TopRow.Position = ViewPositioningInfo.GetPosition();
                // The top row is raised from the base position by the multi-row Y offset. The
                // bottom row is then placed one row height below the top row.
                TopRow.Position.y += ViewPositioningInfo.GetMultiRowYOffset();
                TopRow.SetValuesForMultiRow(ViewPositioningInfo, useSmallerScale);
                BottomRow.Position = TopRow.Position;
                BottomRow.Position.y -= useSmallerScale ?
                    ViewPositioningInfo.GetSmallRowHeight() :
                    ViewPositioningInfo.GetRowHeight();
                BottomRow.SetValuesForMultiRow(ViewPositioningInfo, useSmallerScale);
            }
        }

        public Vector3 GetTargetCardPositionAt(int index)
        {
            // Out-of-range indices, including -1 from GetCardIndex, return Vector3.zero instead of
            // throwing.
            var hasCardAtIndex = index >= 0 && index < Cards.Count;
            if (!hasCardAtIndex)
            {
                return Vector3.zero;
            }

            var card = Cards[index];
            var row = GetRowAt(index);
            return row.GetCardPosition(card);
        }

        public Vector3 GetPositionForCardIncludingSelectedCardOffset(CardView card, bool isSelected)
        {
            var index = GetCardIndex(card.GetCardEntityId());
            var unmodifiedPosition = GetTargetCardPositionAt(index);
            // A card that is not in the hand resolves to Vector3.zero, and the selection offsets
            // are still added to it.
            if (isSelected)
            {
                unmodifiedPosition.x += GetScreenEdgeOffset(unmodifiedPosition.x);
                unmodifiedPosition += ViewPositioningInfo.GetSelectedCardOffset();
            }
            return unmodifiedPosition;
        }

        private float GetScreenEdgeOffset(float cardX)
        {
            // This takes the world x of screen point (0,0) through the main camera as the left
            // edge, and uses its negation as the right edge.
            var screenXWorldPosition = Camera.main.ScreenToWorldPoint(Vector3.zero).x;
            var screenXWorldPositionFlipped = screenXWorldPosition * -1;

            // The card is nudged right when it is within the threshold of the left edge, e.g. edge
            // -8 and threshold 2: a card at -7 gives -1 > -2. It is nudged left when it is within
            // the threshold of the right edge. Otherwise no nudge is applied.
            if (screenXWorldPosition - cardX > -1 * ViewPositioningInfo.GetScreenEdgeThreshold())
            {
                return ViewPositioningInfo.GetScreenEdgeOffsetX();
            }
            return screenXWorldPositionFlipped - cardX < ViewPositioningInfo.GetScreenEdgeThreshold() ? -1 * ViewPositioningInfo.GetScreenEdgeOffsetX() : 0;
        }

        public int GetCardIdClosestToPosition(Vector2 position)
        {
            // Returns -1 while no row has been selected through SetSelectedCard.
            return InteractiveRow == null ? -1 : InteractiveRow.GetCardIdClosestToPosition(position);
        }

        public void SetSelectedCard(int cardId)
        {
            // Passing -1 clears the selection, so later nearest-card lookups return -1.
            if (cardId == -1)
            {
                InteractiveRow = null;
                return;
            }
            var cardIndex = GetCardIndex(cardId);
            var row = GetRowAt(cardIndex);
            InteractiveRow = row;
        }

        private int GetCardIndex(int cardId)
        {
            for (var i = 0; i < Cards.Count; i++)
            {
                if (Cards[i].GetCardEntityId() == cardId)
                {
                    return i;
                }
            }
            return -1;
        }

        public void DrawGizmos()
        {
            if (IsMultiRow())
            {
                TopRow.DrawGizmos();
                BottomRow.DrawGizmos();
            }
            else
            {
                TopRow.DrawGizmos();
            }
        }

        /// <summary>
        /// Uses the same thresholds as UpdatePositioning, so the returned scale matches the one the
        /// rows were given.
        /// </summary>
        public Vector3 GetCardScale()
        {
            var isMultiRow = IsMultiRow();
            if (!isMultiRow)
            {
                return ViewPositioningInfo.GetSingleRowScale();
            }
            var useSmallerScale = Cards.Count > ViewPositioningInfo.GetMaxCardsBeforeSmallerScale();
            return useSmallerScale ? ViewPositioningInfo.GetSmallMultiRowScale() : ViewPositioningInfo.GetMultiRowScale();
        }
    }
}
