/*
 * Turns hover and drag signals into the view's cursor flags. Hovers are counted rather than stored
 * as a single bool, so overlapping or nested input fields keep the input cursor until the last one
 * is left.
 */
using System;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class CursorChangerViewMediator : Mediator
{
    [Inject]
    public CursorChangerView View { private get; set; }

    [Inject]
    public CursorHoverInputfieldSignal CursorHoverInputfieldSignal { private get; set; }

    [Inject]
    public CurrentlyDraggingSignal CurrentlyDraggingSignal { private get; set; }

    /// <summary>
    /// Input fields the pointer is inside now; it should track enter events minus exit events.
    /// </summary>
    private int NumInputFieldsHovered;

    public override void OnRegister()
    {
        base.OnRegister();
        CursorHoverInputfieldSignal.AddListener(CursorHoverInputfieldSignalChanged);
        CurrentlyDraggingSignal.AddListener(CurrentlyDraggingSignalChanged);
    }

    public override void OnRemove()
    {
        CurrentlyDraggingSignal.RemoveListener(CurrentlyDraggingSignalChanged);
        CursorHoverInputfieldSignal.RemoveListener(CursorHoverInputfieldSignalChanged);
        base.OnRemove();
    }

    private void CursorHoverInputfieldSignalChanged(bool isHoveringInputField)
    {
        int previousNumInputFieldsHovered = NumInputFieldsHovered;
        if (isHoveringInputField)
        {
            NumInputFieldsHovered++;
            // Only the step from 0 to 1 turns the flag on; e.g. entering A then B gives 1 then 2,
            // and the second enter changes nothing.
            if (previousNumInputFieldsHovered == 0)
            {
                View.InputFieldCursorEnabled = true;
            }
        }
        else
        {
            NumInputFieldsHovered--;
            if (NumInputFieldsHovered < 0)
            {
                // An exit without a matching enter drops the count below zero and throws here.
                throw new InvalidOperationException("numInputFieldsHovered should never be lower than zero");
            }

            // Leaving B then A gives 1 then 0, and the flag clears only at 0.
            if (NumInputFieldsHovered == 0)
            {
                View.InputFieldCursorEnabled = false;
            }
        }
    }

    private void CurrentlyDraggingSignalChanged(bool isCurrentlyDragging)
    {
        View.CurrentlyDragging = isCurrentlyDragging;
    }
}
