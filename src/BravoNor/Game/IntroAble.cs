/*
 * Contract for anything that plays an intro through DoIntro.
 */
namespace BravoNor.Game
{
	public interface IntroAble
	{
		void DoIntro();
	}
}
