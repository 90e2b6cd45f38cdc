/*
 * Vertical scroll geometry for ScrollRect, in content y distances measured down from the content
 * top and normalized positions where 1 shows the top. The scroll range is content height minus
 * viewport height. The visible-point functions turn the current position into content distances,
 * and the two PositionToSeePoint functions invert that. The direction functions compare the
 * current position against those two results for a child's margin-adjusted edges.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
    public static class ScrollRectUtils
    {
        public enum ScrollDir
        {
            None,
            Up,
            Down,
            Left,
            Right,
        }

        public static float GetScrollRangeVertical(ScrollRect scrollRect)
        {
            float viewportHeight = scrollRect.viewport.rect.height;
            float contentHeight = scrollRect.content.rect.height;
            return contentHeight - viewportHeight;
        }

        public static float GetCurrentHighestVisiblePoint(ScrollRect scrollRect)
        {
            float range = GetScrollRangeVertical(scrollRect);

            if (range <= 0)
            {
                return 0f;
            }

            // Example: content 1000, viewport 400, range 600. At position 0.5 the view top sits
            // 300 down the content, and GetCurrentLowestVisiblePoint adds the viewport to give
            // 700. When the content fits, 0 is returned.
            return range * (1f - scrollRect.verticalNormalizedPosition);
        }

        public static float GetCurrentLowestVisiblePoint(ScrollRect scrollRect)
        {
            float viewportHeight = scrollRect.viewport.rect.height;
            return GetCurrentHighestVisiblePoint(scrollRect) + viewportHeight;
        }

        /// <summary>
        /// The normalized position, between 0 and 1, where the given y value would be at the bottom of the scrolled area.
        /// </summary>
        public static float GetMinimumScrollerVerticalNormalizedPositionToSeePoint(ScrollRect scrollRect, float y)
        {
            float yAtBottom = y;
            float offsetFromBottom = yAtBottom / GetScrollRangeVertical(scrollRect);
            // The result makes y the highest visible point: y 300 with range 600 gives 0.5. The
            // divisor is the scroll range, which GetScrollDirAndTargetToSeeChild checks is
            // positive via CanScroll first.
            return 1f - offsetFromBottom;
        }

        /// <summary>
        /// The normalized position, between 0 and 1, where the given y value would be at the top of the scrolled area.
        /// </summary>
        public static float GetMaximumScrollerVerticalNormalizedPositionToSeePoint(ScrollRect scrollRect, float y)
        {
            float viewportHeight = scrollRect.viewport.rect.height;
            float yAtTop = y - viewportHeight;
            float offsetFromBottom = yAtTop / GetScrollRangeVertical(scrollRect);
            // Subtracting the viewport height makes y the lowest visible point: viewport 400,
            // range 600, y 700 gives 1 - 300/600 = 0.5.
            return 1f - offsetFromBottom;
        }

        public static ScrollDir NeedsToScrollToFocusOnChildElement(ScrollRect scrollRect, RectTransform child, float topBuffer, float bottomBuffer)
        {
            var bounds = UIUtilities.CalculateRelativeRectTransformBoundsIgnoreChildren(scrollRect.content, child);

            // Opposite of normal, 0 on the top.
            float topY = -bounds.max.y - topBuffer;
            float bottomY = -bounds.min.y + bottomBuffer;

            float topScrollerMinimum = GetMinimumScrollerVerticalNormalizedPositionToSeePoint(scrollRect, topY);
            float bottomScrollerMinimum = GetMaximumScrollerVerticalNormalizedPositionToSeePoint(scrollRect, bottomY);

            // A smaller position means the view is further down. Example: range 600, viewport 400,
            // position 0.5 (visible 300 to 700). A child spanning 100 to 200 without margins needs
            // at least 0.833, so Down is returned. The top check runs first, so a child taller
            // than the view is aligned by its top.
            if (scrollRect.verticalNormalizedPosition < topScrollerMinimum)
            {
                return ScrollDir.Down;
            }
            else if (scrollRect.verticalNormalizedPosition > bottomScrollerMinimum)
            {
                return ScrollDir.Up;
            }

            return ScrollDir.None;
        }

        public static bool CanScroll(ScrollRect scrollRect)
        {
            // Equal heights count as not scrollable, which keeps the range positive for the
            // divisions above.
            return scrollRect.content.rect.height > scrollRect.viewport.rect.height;
        }

        public static ScrollDir GetScrollDirAndTargetToSeeChild(ScrollRect scrollRect, RectTransform child, float topBuffer, float bottomBuffer, out float targetPosition)
        {
            targetPosition = 0f;

            if (!CanScroll(scrollRect))
            {
                return ScrollDir.None;
            }

            var bounds = UIUtilities.CalculateRelativeRectTransformBoundsIgnoreChildren(scrollRect.content, child);

            // Opposite of normal, 0 on the top.
            float topY = -bounds.max.y - topBuffer;
            float bottomY = -bounds.min.y + bottomBuffer;

            // The bounds are computed again inside this call. targetPosition stays 0 when the
            // result is None.
            ScrollDir direction = NeedsToScrollToFocusOnChildElement(scrollRect, child, topBuffer, bottomBuffer);
            if (direction == ScrollDir.Down)
            {
                targetPosition = topY;
            }
            else if (direction == ScrollDir.Up)
            {
                targetPosition = bottomY;
            }

            return direction;
        }

        public static void FocusOnChildElement(ScrollRect scrollRect, RectTransform child, float topBuffer, float bottomBuffer)
        {
            float targetPosition;
            ScrollDir scrollDir = GetScrollDirAndTargetToSeeChild(scrollRect, child, topBuffer, bottomBuffer, out targetPosition);

            if (scrollDir == ScrollDir.None)
            {
                return;
            }

            bool dirIsDown = scrollDir == ScrollDir.Down;
            // Jumps in one step rather than tweening. Continuing the example, Down sets about
            // 0.833, so content 100 to 500 becomes visible.
            float newY = dirIsDown ? GetMinimumScrollerVerticalNormalizedPositionToSeePoint(scrollRect, targetPosition) : GetMaximumScrollerVerticalNormalizedPositionToSeePoint(scrollRect, targetPosition);
            scrollRect.verticalNormalizedPosition = Mathf.Clamp(newY, 0f, 1f);
        }

    }
}
