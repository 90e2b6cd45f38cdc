/*
 * Builds an Executable from a given engine Record.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
	public interface ExecutableFactory
	{
		Executable CreateExecutable(Record record);
	}
}
