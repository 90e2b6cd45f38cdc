/*
 * Runs intros in the given IntroOrder.
 */
namespace BravoNor.Game
{
	public interface MakeIntros
	{
		void MakeIntros(IntroOrder order);
	}
}
