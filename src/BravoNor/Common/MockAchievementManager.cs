/*
 * Achievement manager that reports no signed-in user and ignores show and unlock calls.
 */
namespace BravoNor.Common {
    public class MockAchievementManager : IAchievementManager
    {
        public bool VerifyUserAuthenticated()
        {
            return false;
        }

        public void ShowAchievementUi()
        {
        }

        public void Unlock(Achievement achievement)
        {
        }
    }
}
