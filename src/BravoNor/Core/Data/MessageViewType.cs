namespace BravoNor.Core.Data
{
    /// <summary>
    /// How a game message is shown.
    /// </summary>
    public enum MessageViewType
    {
        Center
        , Label
        , ToastWithLeftHighlightedRightArrow
    }
}
