/*
 * Checks user authentication, shows the achievement UI and unlocks an Achievement.
 */
namespace BravoNor.Common
{
	public interface IAchievementManager
	{
		bool VerifyUserAuthenticated();
		void ShowAchievementUi();
		void Unlock(Achievement achievement);
	}
}
