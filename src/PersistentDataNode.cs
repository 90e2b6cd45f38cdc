using System;
using UnityEngine;
    /// <summary>
    /// Part of the Data Node flow - contains the set of string data to be stored on the server
    /// </summary>
    [Serializable]
    public struct PersistentDataNode
    {
        /// <summary>
        /// The whole payload is one string, so structured data must be serialized into it first.
        /// </summary>
        public string Data;
    }
