/*
 * A callback that receives one NimbleCommandStatus result.
 */
namespace NimbleCommands
{
	public delegate void NimbleCommandDelegate(NimbleCommandStatus status);
}
