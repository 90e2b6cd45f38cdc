/*
 * Filters friend records by name, with separate validators set for player and Facebook names.
 */
namespace IxlaRia
{
    public interface IFriendsNameValidator
    {
        void FilterFriend(FriendRecord record);
        void Initialize();
        void SetPlayerNameValidator(NameValidatorService validator);
        void SetFacebookNameValidator(NameValidatorService validator);
    }
}
