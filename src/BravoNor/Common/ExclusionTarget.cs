/*
 * Three platform targets, numbered from zero in declaration order.
 */
namespace BravoNor.Common
{
	public enum ExclusionTarget
	{
		Windows,
		IOS,
		Android
	}
}
