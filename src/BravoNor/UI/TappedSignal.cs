/*
 * Declares a StrangeIoC signal whose dispatches carry an int, two strings and a Vector2.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.UI {
    public class TappedSignal : Signal<int, string, string, Vector2> {
    }
}
