/*
 * Store platforms a purchase can go through, including a cheat platform.
 */
namespace BravoNor.Purchasing
{
	public enum PurchasePlatform
	{
        iOS,
        Android,
        Cheat,
        Origin
	}
}
