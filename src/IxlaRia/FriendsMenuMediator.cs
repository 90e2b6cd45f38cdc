/*
 * Adds no behavior of its own; all of the friends menu's mediation comes from ScreenMediator.
 */
namespace IxlaRia
{
	public class FriendsMenuMediator : ScreenMediator
	{
	}
}
