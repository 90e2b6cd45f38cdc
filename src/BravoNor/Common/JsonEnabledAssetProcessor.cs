/*
 * Returns the implementer as an untyped object for JSON handling.
 */
namespace BravoNor.Common
{
	public interface JsonEnabledAssetProcessor
	{
		object ToJsonObject();
	}
}
