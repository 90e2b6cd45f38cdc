/*
 * Player life view that plays an intro and can disable its shield.
 */
namespace BravoNor.Game
{
	public interface LifeView : IntroAble, ViewObject
	{
		void DisableShield();
	}
}
