/*
 * Replaces each display-name character that the chosen validator rejects with '?', changing names
 * on records added to the friends or invitations database. Non-anonymous records use the Facebook
 * validator and all others use the player validator. Both validators are set by default in the
 * constructor and can be replaced through the setters. Initialize hooks FilterFriend to both
 * databases' FriendAddedSignal, and later calls do nothing.
 */
using UnityEngine;

namespace IxlaRia
{
    public class FriendsNameValidator : IFriendsNameValidator
    {
        protected NameValidatorService PlayerValidator;
        protected NameValidatorService FacebookValidator;

        private bool initialized = false;

        public FriendsNameValidator()
        {
            SetDefaultValidators();
        }

        public void Initialize()
        {
            if (!initialized)
            {
                // The flag is set before registration, so listeners are never added twice.
                initialized = true;
                AddFriendRecordListeners();
            }
        }

        public void SetPlayerNameValidator(NameValidatorService validator)
        {
            PlayerValidator = validator;
        }

        public void SetFacebookNameValidator(NameValidatorService validator)
        {
            FacebookValidator = validator;
        }

        private void AddFriendRecordListeners()
        {
            // IxlaRiaWrapper.Instance must already hold both databases when Initialize runs.
            var friendAddedSignal = IxlaRiaWrapper.Instance.GetFriendsDatabase().FriendAddedSignal;
            if (friendAddedSignal != null)
            {
                friendAddedSignal.AddListener(FilterFriend);
            }

            friendAddedSignal = IxlaRiaWrapper.Instance.GetInvitationsDatabase().FriendAddedSignal;
            if (friendAddedSignal != null)
            {
                friendAddedSignal.AddListener(FilterFriend);
            }
        }

        private void SetDefaultValidators()
        {
            SetPlayerNameValidator(new PlayerNameValidatorService());
            SetFacebookNameValidator(new FacebookNameValidatorService());
        }

        /// <summary>
        /// Example: a validator that rejects 'é' turns "Renée" into "Ren?e". The length is kept and
        /// the record's stored name is changed in place.
        /// </summary>
        public void FilterFriend(FriendRecord record)
        {
            NameValidatorService validator = GetNameValidator(record);
            char[] characters = record.DisplayName.ToCharArray();

            for (int i = 0; i < characters.Length; i++)
            {
                if (!validator.IsCharacterValid(characters[i]))
                {
                    characters[i] = '?';
                }
            }

            record.DisplayName = new string(characters);
        }

        protected NameValidatorService GetNameValidator(FriendRecord record)
        {
            // A replaced validator applies only to records filtered after the setter call.
            if (!record.IsAnonymousFriend)
            {
                return FacebookValidator;
            }

            return PlayerValidator;
        }
    }
}
