/*
 * Qualifies the user when any condition in Conditions qualifies. An empty list yields false, and
 * after the first passing condition the rest are not evaluated.
 */
using System.Collections.Generic;

namespace BravoNor.LocalNotifications
{
    public class OrCondition : UserStateCondition
    {
        public List<UserStateCondition> Conditions;

        public bool UserQualifies()
        {
            bool result = false;

            foreach (var condition in Conditions)
            {
                result = result || condition.UserQualifies();
            }
            
            return result;
        }
    }
}
