/*
 * Minimal visual contract with only Show and Hide.
 */
namespace BravoNor.Game
{
	public interface PersistentVisual
	{
		void Show();

		void Hide();
	}
}
