/*
 * Contract for something that acts on a single engine Record.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
	public interface Executable
	{
		void Execute(Record record);
	}
}
