/*
 * Shows the account-created view, with a cheat hook to close it.
 */
namespace IxlaRia
{
    public interface IDrateDorRegistrationSuccessfulController
    {
        void LoadAndShowAccountCreatedView();
        void CheatCloseAccountCreatedView();
    }
}
