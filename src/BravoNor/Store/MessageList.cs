/*
 * Holds a list of message ids and a tap delay as serialized component fields.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Store
{
    public class MessageList : MonoBehaviour
    {
        public List<string> MessageIds = new List<string>();
        public float TapDelay;
    }
}
