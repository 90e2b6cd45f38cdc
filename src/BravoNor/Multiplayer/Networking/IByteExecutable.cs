/*
 * Declares one contract: a handler that receives a raw byte array and acts on it.
 */
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;

namespace BravoNor.Multiplayer.Networking
{
	public interface IByteExecutable
	{
		void Execute(byte[] bytes);
	}
}
