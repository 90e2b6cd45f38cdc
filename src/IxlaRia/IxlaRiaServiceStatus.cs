/*
 * Plain mutable record of three public flags, each false until a caller sets it, that track the
 * progress of Nimble initialization and of the friends and invites fetch.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{
    /*
        =============================================
        |   IxlaRiaServiceStatus
        =============================================
    */
    public class IxlaRiaServiceStatus
    {
        //
        //  Constructors
        //
        public IxlaRiaServiceStatus()
        {
        }

        //
        // Members
        //
        public bool NimbleInitializeInvoked = false;
        public bool NimbleInitializeFailedWithoutIdentityInvoked = false;
        public bool FriendsAndInvitesFetched = false;
    }
}
