/*
 * Names the add-friend message states; None is zero, so a default value means no message.
 */
using System.ComponentModel;

namespace IxlaRia
{
    public enum AddFriendMessage
    {
        None = 0,
        Description,
        Success,
        Error,
        Error_AlreadyFriend,
        Error_IsSelf
    }
}
