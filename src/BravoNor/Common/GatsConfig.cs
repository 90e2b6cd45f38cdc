/*
 * Supplies a single platform name string.
 */
namespace BravoNor.Common
{
	public interface GatsConfig
	{
		string GetPlatformName();
	}
}
