/*
 * Positions a UI element horizontally against neighbouring rects by rewriting its own anchors
 * during Unity's layout pass. Enabling it or a size change marks the layout for rebuild, and the
 * rebuild calls SetLayoutHorizontal, which recomputes the anchors. Left mode moves anchorMin.x and
 * Right mode moves anchorMax.x, using the neighbour rect's edge as a fraction of the parent width.
 * Middle mode does both. When an AspectRatioFitter is on the same object, the other anchor is
 * snapped to the same x.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BravoNor.UI
{
    [ExecuteInEditMode]
    [RequireComponent(typeof( RectTransform ))]
    public class AnchorToBehaviour : UIBehaviour, ILayoutSelfController
    {
        public enum PositionTarget
        {
            Left,
            Middle,
            Right
        }
        public PositionTarget Position;

        /// <summary>
        /// Cached in Awake; the Move methods write this object's anchors through it.
        /// </summary>
        private RectTransform RectTransform;
        public RectTransform LeftObjectRectTransform;
        public RectTransform RightObjectRectTransform;
        /// <summary>
        /// Optional. When left empty, it is filled with the transform's parent on the first layout
        /// pass and kept from then on.
        /// </summary>
        public RectTransform ParentRectTransform;

        /// <summary>
        /// Checked on each enable, so adding or removing a fitter takes effect after the component
        /// is re-enabled.
        /// </summary>
        private bool ContainsAspectRatioFilter;

        protected override void Awake()
        {
            base.Awake();
            RectTransform = GetComponent<RectTransform>();
        }

        protected override void OnEnable()
        {
            SetDirty();
            ContainsAspectRatioFilter = GetComponent<AspectRatioFitter>() != null;
        }

        protected override void OnRectTransformDimensionsChange()
        {
            SetDirty();
        }

        /// <summary>
        /// Inactive components skip the rebuild request, so their anchors are not recomputed until
        /// enabled again.
        /// </summary>
        private void SetDirty()
        {
            if (!IsActive())
            {
                return;
            }

            LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform);
        }

        public void SetLayoutHorizontal()
        {
            UpdateRect();
        }

        /// <summary>
        /// Left empty on purpose so that only horizontal anchors are ever changed.
        /// </summary>
        public void SetLayoutVertical()
        {
        }

        private void UpdateRect()
        {
            // If neither an assigned nor a transform parent exists, the method returns and the
            // anchors stay unchanged.
            var parent = ParentRectTransform ?? (transform.parent as RectTransform);
            ParentRectTransform = parent;
            if (parent == null)
            {
                return;
            }
            var parentRect = parent.rect;

            switch (Position)
            {
                case PositionTarget.Left:
                    MoveToLeft(parentRect, LeftObjectRectTransform);
                    break;
                case PositionTarget.Middle:
                    // Middle needs both neighbour rects, setting anchorMin from the left one and
                    // anchorMax from the right one.
                    MoveToLeft(parentRect, LeftObjectRectTransform);
                    MoveToRight(parentRect, RightObjectRectTransform);
                    break;
                case PositionTarget.Right:
                    // Right mode reads RightObjectRectTransform.
                    MoveToRight(parentRect, RightObjectRectTransform);
                    break;
                default:
                    // Reached only for a Position value outside the enum.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Example: a right object whose rect xMin is -50, in a parent 500 wide, with anchorMin.x
        /// 0.8, gives |50/500 - 0.8| = 0.7 as anchorMax.x.
        /// </summary>
        private void MoveToRight(Rect parentRect, RectTransform objRectTransform)
        {
            var rightRectTransformRect = objRectTransform.rect;
            float xMax = Mathf.Abs(Mathf.Abs(rightRectTransformRect.xMin) / (parentRect).width - objRectTransform.anchorMin.x);
            RectTransform.anchorMax = new Vector2(xMax, RectTransform.anchorMax.y);

            if (ContainsAspectRatioFilter)
            {
                RectTransform.anchorMin = new Vector2(RectTransform.anchorMax.x, RectTransform.anchorMin.y);
            }
        }

        /// <summary>
        /// Example: a left object whose rect xMax is 50, in a parent 500 wide, with anchorMin.x
        /// 0.2, gives 50/500 + 0.2 = 0.3 as anchorMin.x.
        /// </summary>
        private void MoveToLeft(Rect parentRect, RectTransform objRectTransform)
        {
            var leftRectTransformRect = objRectTransform.rect;
            float xMin = Mathf.Abs(Mathf.Abs(leftRectTransformRect.xMax) / parentRect.width) + objRectTransform.anchorMin.x;
            RectTransform.anchorMin = new Vector2(xMin, RectTransform.anchorMin.y);

            if (ContainsAspectRatioFilter)
            {
                RectTransform.anchorMax = new Vector2(RectTransform.anchorMin.x, RectTransform.anchorMax.y);
            }
        }
    }
}
