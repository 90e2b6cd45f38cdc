/*
 * A picker option showing a hero sprite. When disabled it tints the sprite with
 * DisabledSpriteColor and shows a lock icon, and it can display a new badge. HandleTap dispatches
 * the single readonly signal exposed as TapSignal, so listeners added once stay attached for the
 * option's lifetime.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
    public class HeroPickerOptionView : ExpandingPickerOptionView
    {
        public Image SpriteRenderer;
        public Color DisabledSpriteColor;
        public Image LockIcon;
        public GameObject NewBadge;

        public override strange.extensions.signal.impl.Signal TapSignal
        {
            get { return InternalTapSignal; }
        }

        private readonly strange.extensions.signal.impl.Signal InternalTapSignal = new strange.extensions.signal.impl.Signal();

        public override void SetImage(Sprite sprite)
        {
            SpriteRenderer.sprite = sprite;
        }

        public override void SetEnabled(bool isEnabled)
        {
            // White tint leaves the sprite's own colours unchanged, so enabling undoes the
            // disabled tint exactly.
            SpriteRenderer.color = isEnabled ? Color.white : DisabledSpriteColor;
            LockIcon.gameObject.SetActive(!isEnabled);
        }

        public override void SetNew(bool isNew)
        {
            NewBadge.SetActive(isNew);
        }

        public void HandleTap()
        {
            TapSignal.Dispatch();
        }
    }
}
