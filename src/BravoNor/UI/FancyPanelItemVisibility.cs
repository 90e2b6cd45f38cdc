namespace BravoNor.UI {

    /// <summary>
    /// Communicates the visibility state of the item, for directing rendering optimizations.
    /// </summary>
    public enum FancyPanelItemVisibility {

        /// <summary>
        /// State before the panel has worked out visibility.
        /// </summary>
        Unknown,
        NotVisible,
        Visible
    }
}
