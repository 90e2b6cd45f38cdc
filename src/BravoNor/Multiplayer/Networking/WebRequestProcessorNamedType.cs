/*
 * Names processor variants; AuthChecked is the only one.
 */
namespace BravoNor.Multiplayer.Networking
{
	public enum WebRequestProcessorNamedType
	{
		AuthChecked
	}
}
