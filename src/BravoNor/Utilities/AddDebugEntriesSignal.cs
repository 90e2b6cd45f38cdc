/*
 * Signal whose payload is a list of name and debug-entry-node pairs.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace BravoNor.Utilities
{
    public class AddDebugEntriesSignal : Signal<List<KeyValuePair<string, DebugEntryNode>>>
    {
    }
}
