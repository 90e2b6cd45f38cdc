/*
 * Qualifies the user when UserService reports the tag's value below 1, so a value of 0 or less
 * passes and 1 or more fails.
 */
using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.LocalNotifications
{
    public class UserNotHasTag : UserStateCondition
    {
        public UserService UserService;
        public UserTag UserTag;

        public bool UserQualifies()
        {
            return UserService.GetTagValue(UserTag) < 1;
        }
    }
}
