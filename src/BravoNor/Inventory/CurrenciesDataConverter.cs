/*
 * Converts held data into a CurrenciesConfig.
 */
namespace BravoNor.Inventory
{
	public interface CurrenciesDataConverter
	{
		 CurrenciesConfig ToCurrenciesConfig();
	}
}
