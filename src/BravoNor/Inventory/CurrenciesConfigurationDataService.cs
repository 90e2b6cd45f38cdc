/*
 * Supplies the currencies configuration.
 */
namespace BravoNor.Inventory
{
	public interface CurrenciesConfigurationDataService
	{
		CurrenciesConfig GetCurrenciesConfiguration();
	}
}
