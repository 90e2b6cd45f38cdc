/*
 * Sits on an input field and reports pointer enter and exit through the EventSystem handlers. It
 * sends true or false on the hover signal, and CursorChangerViewMediator counts these to choose
 * the cursor.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;

public class CursorTrackerView : View, IPointerEnterHandler, IPointerExitHandler
{
    [Inject]
    public CursorHoverInputfieldSignal CursorHoverInputfieldSignal { private get; set; }

    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
        CursorHoverInputfieldSignal.Dispatch(true);
    }

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        CursorHoverInputfieldSignal.Dispatch(false);
    }
}
