// Stands in for the maker's metrics library LanroNix.Copernicus: the store the metrics client keeps
// its unsent queue in between runs.
namespace LanroNix.Copernicus
{
	public interface IPersistor
	{
		void Save(string name, string data);

		// Null when nothing was saved under the name.
		string Load(string name);
	}
}
