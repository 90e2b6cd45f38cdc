/*
 * Dispatches a sound signal on pointer down, up and click over this UI object, using event names
 * set on the component.
 */
using BravoNor.Game;

using UnityEngine;
using UnityEngine.EventSystems;

namespace BravoNor.Common
{
    public class TouchableAudioEventGenerator : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        public string UpEvent;
        public string DownEvent;
        public string ClickEvent;

        /// <summary>
        /// This property has no injection attribute. It stays null unless something assigns it, and
        /// while null all three handlers do nothing.
        /// </summary>
        public BravoNor.Game.GenericSoundSignal GenericSoundSignal { protected get; set; }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (GenericSoundSignal != null)
            {
                GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(UpEvent));
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (GenericSoundSignal != null)
            {
                GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(DownEvent));
            }
        }

        /// <summary>
        /// Unity calls this only when press and release land on the same object, after OnPointerUp.
        /// A tap therefore dispatches down, up, then click.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (GenericSoundSignal != null)
            {
                GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(ClickEvent));
            }
        }
    }
}
