/*
 * CursorTrackerView dispatches true on pointer enter and false on pointer exit.
 */
using strange.extensions.signal.impl;

public class CursorHoverInputfieldSignal : Signal<bool> { }
