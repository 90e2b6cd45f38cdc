/*
 * Loads levels additively and asynchronously, by name or by LevelRequest, and unloads all of them.
 */
namespace BravoNor
{
	public interface LevelLoader
	{
		void LoadLevelAdditiveAsync(string levelName);
		void LoadLevelAdditiveAsync(LevelRequest request);
		void UnloadAllLevels();
	}
}
