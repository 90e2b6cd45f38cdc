
/*
 * Names two toast id sources: feature unlock and invalid deck widget.
 */
namespace BravoNor.Quests
{
    public enum ToastIdSource
    {
        FeatureUnlock,
        DeckWidgetInvalid
    }
}
