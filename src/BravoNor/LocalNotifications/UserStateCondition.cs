/*
 * Checks whether the user meets a condition.
 */
namespace BravoNor.LocalNotifications
{
	public interface UserStateCondition
	{
		bool UserQualifies ();
	}
}
