// Stands in for the maker's shared library LanroNix.Utilities: a source of sampling values by key
// (a feature or metric is on for a user whose sampling key is below the value).
namespace LanroNix.Utilities
{
	public interface IThrottle
	{
		bool IsInitialized();
		double GetSamplingValueFor(string key);
	}
}
