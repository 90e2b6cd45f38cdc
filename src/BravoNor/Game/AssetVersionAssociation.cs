/*
 * Links one asset version to a server version and the app versions it serves. Each entry of
 * appVersions is cast to string, so a non-string entry throws InvalidCastException, and
 * IsMappedToAppVersion needs an exact, case-sensitive match.
 */
using System.Collections.Generic;

namespace BravoNor.Game
{
	public class AssetVersionAssociation
	{
		public readonly string AssetVersion;
		public readonly string ServerVersion;
		public readonly List<string> AppVersions = new List<string>();

		public AssetVersionAssociation(string assetVersion, string serverVersion, IEnumerable<object> appVersions)
		{
			AssetVersion = assetVersion;
			ServerVersion = serverVersion;
			foreach (var version in appVersions)
			{
				AppVersions.Add((string)version);
			}
		}

		public bool IsMappedToAppVersion(string appVersion)
		{
			return AppVersions.Contains(appVersion);
		}
	}
}
