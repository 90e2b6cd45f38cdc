/*
 * Three shake intensities, Soft at zero through Hard at two.
 */
namespace BravoNor.Common
{
	public enum ShakeScreenType
	{
		Soft,
		Medium,
		Hard
	}
}
