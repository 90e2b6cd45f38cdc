/*
 * Carries error text and the action to run when its dialog is dismissed.
 */
using System;
using strange.extensions.signal.impl;

namespace BravoNor.Origin
{
    public class OriginErrorSignal : Signal<string, Action> { }
}
