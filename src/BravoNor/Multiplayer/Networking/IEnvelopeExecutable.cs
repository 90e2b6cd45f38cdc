/*
 * Executable whose payload is set as a raw byte array.
 */
using BravoNor.Engine.Utilities;

namespace BravoNor.Multiplayer.Networking
{
	public interface IEnvelopeExecutable : IExecutable
	{
		byte[] Data { set; }
	}
}
