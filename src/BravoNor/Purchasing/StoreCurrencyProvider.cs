/*
 * Gives the store currency as a string.
 */
namespace BravoNor.Purchasing
{
	public interface StoreCurrencyProvider
	{
		string GetCurrency();
	}
}
