/*
 * Touch audio generator for a scroll view that also plays sound events when a drag begins and
 * ends. Each frame, it feeds the scroller's horizontal velocity to the sound manager. Every call
 * is skipped until SoundManager has been set, either by injection or by
 * AutoGUISoundEventGenerator.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BravoNor.Common
{
    public class ScrollerAudioEventGenerator : TouchableAudioEventGenerator, IBeginDragHandler, IEndDragHandler
    {
        public string BeginDragEvent;
        public string EndDragEvent;
        private ScrollRect ScrollRect;

        [Inject]
        public SoundManagerInterface SoundManager { private get; set; }

        public void SetScroller(ScrollRect scroller)
        {
            ScrollRect = scroller;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (SoundManager != null)
            {
                SoundManager.GenericSoundEvent(BeginDragEvent, gameObject);
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (SoundManager != null)
            {
                SoundManager.GenericSoundEvent(EndDragEvent, gameObject);
            }
        }

        public void Update()
        {
            if (SoundManager != null)
            {
                // Only the x component is used: a velocity.x of -120 sends -120 as the velocity
                // value and 120 as the speed value. ScrollRect must already be set by the time
                // this runs.
                var velocity = ScrollRect.velocity;
                SoundManager.GameObjectStatUpdate(AudioRTPCList.OBJECTVELOCITYRTPC, velocity.x, gameObject);
                SoundManager.GameObjectStatUpdate(AudioRTPCList.OBJECTSPEEDRTPC, Mathf.Abs(velocity.x), gameObject);
            }
        }
    }
}
