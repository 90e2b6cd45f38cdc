/*
 * Covariant generic service returning data of type T by id.
 */
namespace BravoNor.Game
{
	public interface IFileReaderDataService<out T>
	{
		T GetData(string id);
	}
}
