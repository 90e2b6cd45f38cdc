/*
 * Turns Unity EventSystem pointer and drag callbacks into StrangeIoC signals. Each callback passes
 * its PointerEventData, unchanged, to the signal that matches it. Listeners can then subscribe to
 * these signals instead of implementing the handler interfaces.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using strange.extensions.signal.impl;

namespace BravoNor.PackOpening
{
	public class PackTouchHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
	{
		/// <summary>
		/// Unity only delivers these callbacks when the object can be hit by a raycast, for example
		/// a UI graphic with raycast target on, or a collider seen by a physics raycaster.
		/// </summary>
		public Signal<PointerEventData> PointerDownEvent = new Signal<PointerEventData>();
		public Signal<PointerEventData> PointerUpEvent = new Signal<PointerEventData>();
		public Signal<PointerEventData> PointerClickEvent = new Signal<PointerEventData>();

		public Signal<PointerEventData> BeginDragEvent = new Signal<PointerEventData>();
		public Signal<PointerEventData> EndDragEvent = new Signal<PointerEventData>();
		public Signal<PointerEventData> DragEvent = new Signal<PointerEventData>();

		#region IPointerDownHandler implementation
		public void OnPointerDown(PointerEventData eventData)
		{
			this.PointerDownEvent.Dispatch(eventData);
		}
		#endregion

		#region IPointerUpHandler implementation
		public void OnPointerUp(PointerEventData eventData)
		{
			this.PointerUpEvent.Dispatch(eventData);
		}
		#endregion

		#region IPointerClickHandler implementation
		public void OnPointerClick(PointerEventData eventData)
		{
			this.PointerClickEvent.Dispatch(eventData);
		}
		#endregion

		#region IBeginDragHandler implementation
		/// <summary>
		/// Unity sends begin-drag and end-drag only to objects that also implement IDragHandler, so
		/// OnDrag must stay even if nothing listens to DragEvent.
		/// </summary>
		public void OnBeginDrag(PointerEventData eventData)
		{
			this.BeginDragEvent.Dispatch(eventData);
		}
		#endregion

		#region IEndDragHandler implementation
		public void OnEndDrag(PointerEventData eventData)
		{
			this.EndDragEvent.Dispatch(eventData);
		}
		#endregion

		#region IDragHandler implementation
		public void OnDrag(PointerEventData eventData)
		{
			this.DragEvent.Dispatch(eventData);
		}
		#endregion
	}
}
