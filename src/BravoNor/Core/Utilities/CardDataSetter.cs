namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Write access to the card catalogue.
    /// </summary>
    public interface CardDataSetter
    {
        void SetCardData(int cardGuid, CardData cardData);
    }
}
