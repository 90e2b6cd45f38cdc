/*
 * A two-state enum where Off is member 0, so it is the default value.
 */
namespace BravoNor.Application
{
	public enum WifiStatus
	{
		Off,
		On
	}
}
