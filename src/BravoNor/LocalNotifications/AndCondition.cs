/*
 * Qualifies the user only when every condition in Conditions qualifies. An empty list yields true,
 * and after the first failing condition the rest are not evaluated.
 */
using System.Collections.Generic;

namespace BravoNor.LocalNotifications
{
    public class AndCondition : UserStateCondition
    {
        public List<UserStateCondition> Conditions;

        public bool UserQualifies()
        {
            bool result = true;

            foreach (var condition in Conditions)
            {
                result = result && condition.UserQualifies();
            }
            
            return result;
        }
    }
}
