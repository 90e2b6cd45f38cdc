/*
 * Bool signal; CursorChangerViewMediator copies each value to CursorChangerView.CurrentlyDragging.
 */
using strange.extensions.signal.impl;

public class CurrentlyDraggingSignal : Signal<bool> { }
