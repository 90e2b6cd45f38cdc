/*
 * Sets the hardware cursor every frame from two flags the mediator fills and the mouse button
 * state. Precedence runs from dragging, to hovering an input field, to holding the left button, to
 * the normal cursor. Each state has its own texture and hotspot, the pixel used as the click
 * point.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class CursorChangerView : View
{
    public Texture2D NormalCursor;
    public Vector2 NormalCursorHotspot;
    public Texture2D PressedCursor;
    public Vector2 PressedCursorHotspot;
    public Texture2D OverInputFieldCursor;
    public Vector2 OverInputFieldCursorHotspot;
    public Texture2D DraggingCursor;
    public Vector2 DraggingCursorHotspot;
    public CursorMode PreferredCursorMode;

    public bool InputFieldCursorEnabled { private get; set; }
    public bool CurrentlyDragging { private get; set; }

    /// <summary>
    /// LateUpdate runs after every Update, so flags changed earlier in the same frame already
    /// apply.
    /// </summary>
    private void LateUpdate()
    {
        if (CurrentlyDragging)
        {
            Cursor.SetCursor(DraggingCursor, DraggingCursorHotspot, PreferredCursorMode);
        }
        else if (InputFieldCursorEnabled)
        {
            Cursor.SetCursor(OverInputFieldCursor, OverInputFieldCursorHotspot, PreferredCursorMode);
        }
        else if (Input.GetMouseButton(0))
        {
            Cursor.SetCursor(PressedCursor, PressedCursorHotspot, PreferredCursorMode);
        }
        else
        {
            Cursor.SetCursor(NormalCursor, NormalCursorHotspot, PreferredCursorMode);
        }
    }
}
