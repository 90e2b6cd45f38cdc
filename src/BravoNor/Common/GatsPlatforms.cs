/*
 * Lowercase platform identifiers, android at zero and ios at one.
 */
namespace BravoNor.Common
{
	public enum GatsPlatforms
	{
		android,
		ios
	}
}
