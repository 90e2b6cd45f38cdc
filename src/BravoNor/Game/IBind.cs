/*
 * Minimal contract with a single parameterless Bind method.
 */
namespace BravoNor.Game
{
	public interface IBind
	{
		void Bind();
	}
}
