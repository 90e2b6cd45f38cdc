namespace BravoNor.UI {

    /// <summary>
    /// A factory for creating item handles.
    /// </summary>
    public interface FancyPanelItemHandleGenerator {

        /// <summary>
        /// Handles let callers refer to items without holding the items themselves.
        /// </summary>
        FancyPanelItemHandle GetNewHandle();
    }
}
