/*
 * Numbers the store tabs, with Default last at 3 rather than zero.
 */
namespace BravoNor.Store
{
    public enum StoreTab
    {
        Packs = 0,
        Gems = 1,
        Featured = 2,
        Default = 3
    }
}
