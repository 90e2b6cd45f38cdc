using System.Collections.Generic;

namespace BravoNor.Common
{
	public class ScrapedBundleData
	{
		public string Name;

		/// <summary>
		/// Asset paths relative to project root (starting with "Assets/").
		/// </summary>
		public IEnumerable<string> IncludedAssetPaths;
		public string[] Dependencies;
	}
}
