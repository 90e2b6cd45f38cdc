/*
 * Catches EventSystem drag, pointer down, pointer up and click events on its GameObject and
 * dispatches each as a Signal carrying the event data. Drag begin and end map to the scroll
 * signals, pointer down and up to the touch signals, and click to OnTapped. Other code can then
 * listen to these events without implementing the handler interfaces itself.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BravoNor.UI
{
  public class ScrollerInteractionCatcher : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
  {
    /// <summary>
    /// The signals are created with the component, so listeners can be added right after
    /// AddComponent, as SnapScrollerView does.
    /// </summary>
    public Signal<PointerEventData> OnScrollBegin = new Signal<PointerEventData>();

    public Signal<PointerEventData> OnScrollEnd = new Signal<PointerEventData>();

    public Signal<PointerEventData> OnTouchBegin = new Signal<PointerEventData>();

    public Signal<PointerEventData> OnTouchEnd = new Signal<PointerEventData>();

    public Signal<PointerEventData> OnTapped = new Signal<PointerEventData>();

    public void OnBeginDrag(PointerEventData eventData)
    {
      this.OnScrollBegin.Dispatch(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
      this.OnScrollEnd.Dispatch(eventData);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
      this.OnTouchBegin.Dispatch(eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
      this.OnTouchEnd.Dispatch(eventData);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
      this.OnTapped.Dispatch(eventData);
    }
  }
}
