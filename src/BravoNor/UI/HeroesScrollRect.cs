/*
 * A ScrollRect whose drag and scroll-wheel input can be switched off through
 * SetUserInteractionEnabled, while the underlying scrolling behavior is otherwise unchanged.
 */
namespace BravoNor.UI
{
    using UnityEngine.EventSystems;

    public class HeroesScrollRect : UnityEngine.UI.ScrollRect
    {
        /// <summary>
        /// True only for a drag that began while interaction was enabled. OnDrag and OnEndDrag
        /// forward only then, so a drag that began while disabled stays ignored even if interaction
        /// is re-enabled midway.
        /// </summary>
        bool UserInitiatedDragActive = false;
        bool UserInteractionEnabled = true;

        public void SetUserInteractionEnabled(bool isEnabled)
        {
            this.UserInteractionEnabled = isEnabled;
        }

        public override void OnBeginDrag(PointerEventData eventData)
        {
            if (this.UserInteractionEnabled)
            {
                this.UserInitiatedDragActive = true;

                base.OnBeginDrag(eventData);
            }
        }

        public override void OnDrag(PointerEventData eventData)
        {
            if (this.UserInteractionEnabled && this.UserInitiatedDragActive)
                base.OnDrag(eventData);
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            if (this.UserInteractionEnabled && this.UserInitiatedDragActive)
            {
                this.UserInitiatedDragActive = false;

                base.OnEndDrag(eventData);
            }
        }

        public override void OnScroll(PointerEventData data)
        {
            if (this.UserInteractionEnabled)
                base.OnScroll(data);
        }
    }
}
