// Stands in for the maker's metrics library LanroNix.Copernicus.Unity: an IPersistor keeping each
// saved item in a file named prefix + name under a base folder (by default the persistent data path).
using System.IO;

namespace LanroNix.Copernicus.Unity
{
	public class UnityFilePersistor : IPersistor
	{
		private readonly string prefix;

		public UnityFilePersistor(string prefix)
		{
			this.prefix = prefix;
		}

		protected virtual string GetBasePath()
		{
			return UnityEngine.Application.persistentDataPath;
		}

		public void Save(string name, string data)
		{
			string path = PathOf(name);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, data);
		}

		public string Load(string name)
		{
			string path = PathOf(name);
			return File.Exists(path) ? File.ReadAllText(path) : null;
		}

		private string PathOf(string name)
		{
			return Path.Combine(GetBasePath(), prefix + name);
		}
	}
}
