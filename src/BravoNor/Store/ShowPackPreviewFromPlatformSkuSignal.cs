using strange.extensions.signal.impl;

namespace BravoNor.Store {

    /// <summary>
    /// An even type we can listen for when other things try to show the pack preview.
    /// This allows us to hook into the SOURCE of someone wanting to preview, and automatically
    /// handle linking to all of the content associated with that request. 
    /// </summary>
    public class ShowPackPreviewFromPlatformSkuSignal : Signal<string> { }
}
