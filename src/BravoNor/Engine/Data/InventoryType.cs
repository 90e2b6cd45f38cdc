namespace BravoNor.Engine.Data
{
    // NEVER RE-ORDER OR RENAME THESE VALUES
    public enum InventoryType
    {
        /// <summary>
        /// UNKNOWN is 0, so an unset value reads as unknown.
        /// </summary>
        UNKNOWN = 0
        , CARD = 1
        , HERO = 2
        , CURRENCY = 3
    }
}
