/*
 * Classifies asset bundle failures; None is zero, the default value.
 */
namespace BravoNor.Common
{
	public enum AssetBundleErrorType
	{
		None,
		NetworkError,
		DiskError
	}
}
