using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace BravoNor.Store {

    /// <summary>
    /// The signal to show the Pack Preview Screen, a preview of all possible pack contents.
    /// </summary>
    public class ShowPackPreviewScreenSignal : Signal<List<string>> { }
}
