/*
 * Behaves exactly like FriendsDatabase but is a separate type, so invitations keep their own map
 * and signals.
 */
using UnityEngine;

namespace IxlaRia
{
    public class InvitationsDatabase : FriendsDatabase
    {
    }
}
