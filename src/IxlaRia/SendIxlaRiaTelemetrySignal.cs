/*
 * Signal carrying a string and a string-to-string dictionary for telemetry.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using Carrot;

namespace IxlaRia
{
    public class SendIxlaRiaTelemetrySignal : Signal<string, Dictionary<string, string>>
    {
    }
}
