/*
 * Places CardViews on a fixed Rows × Columns grid inside PageBounds. CalcExtents must run before
 * LayoutPage, since it derives the cell size and centring offset from the bounds rect. AddCard
 * accepts cards only until the grid is Full. SetVisible reparents every card under PageBounds or
 * HidePoint. LayoutPage parents, scales and positions each card in row-major order under whichever
 * attach point is active.
 */
using System;
using System.Collections.Generic;
using BravoNor.Game;
using UnityEngine;

namespace BravoNor.UI
{
    public class CardPageLayout
    {
        public int Rows;
        public int Columns;
        public Vector2 Padding;
        public Vector2 CardScaleOverride;
        public bool AutoScale;
        public bool PreserveAspect;
        public RectTransform PageBounds;
        public Transform HidePoint;

        private Transform ActiveAttachPoint;
        private readonly List<BravoNor.Game.CardView> CardViews = new List<BravoNor.Game.CardView>();
        private float PageWidth;
        private float PageHeight;
        private float ElementWidth;
        private float ElementHeight;
        private Vector3 ElementStartOffset;

        /// <summary>
        /// True exactly when the card count equals Rows * Columns. AddCard and RemoveCard recompute
        /// it.
        /// </summary>
        public bool Full { get; private set; }

        public void CalcExtents()
        {
            PageWidth = PageBounds.rect.width;
            PageHeight = PageBounds.rect.height;
            ElementWidth = PageWidth / Columns;
            ElementHeight = PageHeight / Rows;
            // Example: 400x600 bounds with 2 columns and 3 rows give 200x200 cells and an offset
            // of (-100, 100, 0). Subtracting that offset in LayoutPage places cell (0,0) at (100,
            // -100), half a cell right of and below the origin.
            ElementStartOffset = new Vector3(-ElementWidth / 2f, ElementHeight / 2f, 0);
        }

        public CardView GetOverlappingCard(Vector2 position)
        {
            // Returns the first overlapping card in insertion order.
            foreach (var cardView in CardViews)
            {
                if (cardView.Overlaps(position))
                    return cardView;
            }

            return null;
        }

        public bool HasCard(CardView view)
        {
            return CardViews.Contains(view);
        }

        public bool AddCard(CardView view)
        {
            if (Full)
                return false;
            CardViews.Add(view);
            Full = CardViews.Count == Rows * Columns;
            return true;
        }

        public bool RemoveCard(CardView view)
        {
            bool result = CardViews.Remove(view);
            Full = CardViews.Count == Rows * Columns;
            return result;
        }

        public void SetVisible(bool visible)
        {
            ActiveAttachPoint = visible ? PageBounds : HidePoint;
            foreach (var cardView in CardViews)
                cardView.GetGameObject().transform.SetParent(ActiveAttachPoint, false);
        }

        public void LayoutPage()
        {
            if (CardViews.Count == 0)
                return;
            // If SetVisible has never been called, cards attach to PageBounds.
            if (ActiveAttachPoint == null)
                ActiveAttachPoint = PageBounds;

            for (int j = 0; j < Rows; j++)
            {
                for (int i = 0; i < Columns; i++)
                {
                    // Row-major indexing: with 3 columns, row 1 column 2 is index 5. Layout stops
                    // at the first cell with no card.
                    int index = j * Columns + i;
                    if (index >= CardViews.Count)
                        return;

                    CardView view = CardViews[index];
                    Vector2 size = view.GetGameObject().GetComponent<BoxCollider2D>().size;

                    // With AutoScale, a card is scaled so that its collider plus padding fills the
                    // cell. For example, a 200-wide cell and a 180-wide collider with 20 padding
                    // give a scale of 1.
                    float scaleX = AutoScale ? ElementWidth / (size.x + Padding.x) : CardScaleOverride.x;
                    float scaleY = AutoScale ? ElementHeight / (size.y + Padding.y) : CardScaleOverride.y;

                    if (PreserveAspect)
                    {
                        // Both axes take the smaller scale, so the card fits its cell without
                        // being stretched.
                        float newScale = Math.Min(scaleX, scaleY);
                        scaleX = newScale;
                        scaleY = newScale;
                    }

                    float x = ElementWidth * i;
                    float y = -ElementHeight * j;

                    Vector3 position = new Vector3(x, y, 0);

                    view.GetGameObject().transform.SetParent(ActiveAttachPoint);
                    // The z scale reuses scaleX.
                    view.GetGameObject().transform.localScale = new Vector3(scaleX, scaleY, scaleX);
                    view.GetGameObject().transform.localPosition = position - ElementStartOffset;
                }
            }
        }
    }
}
