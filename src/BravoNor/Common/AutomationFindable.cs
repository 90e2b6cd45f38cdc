/*
 * Marks a GameObject with a string AutomationId, stored as a serialized public field.
 */
using UnityEngine;

namespace BravoNor.Common
{
    public class AutomationFindable : MonoBehaviour
    {
        public string AutomationId;
    }
}
