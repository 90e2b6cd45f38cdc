namespace BravoNor.Core.Data
{
    /// <summary>
    /// The layout a tutorial message is shown in.
    /// </summary>
    public enum MessageViewType
    {
        Center,
        Label,
        ToastWithLeftHighlightedRightArrow
    }
}
