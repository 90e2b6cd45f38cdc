/*
 * Covariant generic loader returning a T for a string id.
 */
namespace BravoNor.Game
{
	public interface IDataResourcerLoader<out T>
	{
		T Load(string id);
	}
}
