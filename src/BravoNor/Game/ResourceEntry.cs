/*
 * Pairs a resource path string with its Unity GameObject.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public struct ResourceEntry
    {
        public string Path;
        public GameObject Resource;
    }
}
