/*
 * Looks up a scene object by its automation id. It scans every loaded AutomationFindable and
 * returns the GameObject of the first match, or null when none matches.
 */
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Application
{
    public static class AutomationFindableFinder
    {
        public static GameObject Find(string automationId)
        {
            var automationFindables = Object.FindObjectsOfType(typeof(AutomationFindable)) as AutomationFindable[];
            if (automationFindables == null)
            {
                return null;
            }

            for (int i = 0; i < automationFindables.Length; i++)
            {
                var automationFindable = automationFindables[i];
                // Null entries are skipped. The comparison is ordinal string equality, so a null
                // id matches a findable whose id is also null.
                if (automationFindable != null && automationFindable.AutomationId == automationId)
                {
                    return automationFindable.gameObject;
                }
            }

            return null;
        }
    }
}
