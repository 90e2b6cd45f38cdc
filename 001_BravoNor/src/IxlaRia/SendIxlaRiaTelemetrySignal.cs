using System.Collections.Generic;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using Nimble.NimbleAPI;
using Nimble.NimbleAPI.Challenge.status;
using Nimble.NimbleAPI.Multiplayer.Account.storage;
using Nimble.NimbleAPI.ValueAdd;
using Carrot;
using Nimble.NimbleAPI.Challenge;

namespace IxlaRia
{
    /// <summary>
    /// Carries an event name string and a string dictionary of parameters.
    /// </summary>
    public class SendIxlaRiaTelemetrySignal : Signal<string, Dictionary<string, string>>
    {
    }
}
