/*
 * Builds a slash-separated path of object names from a parent down to a child. Example: with
 * hierarchy A/B/C, parent A and child C give "B/C"; a child not under the parent gets names up to
 * its root; the parent itself gives an empty string.
 */
using UnityEngine;

namespace BravoNor.Utilities
{
    public class GameObjectPathUtility
    {
        public GameObjectPathUtility()
        {
        }

        public static GameObjectPathUtility GetInstance()
        {
            return new GameObjectPathUtility();
        }

        public virtual string GetRelativePath(GameObject parent, GameObject child)
        {
            if (child == parent)
            {
                return string.Empty;
            }

            var path = child.name;
            for (var node = child.transform.parent; node != null && node != parent.transform; node = node.transform.parent)
            {
                path = node.name + "/" + path;
            }
            return path;
        }
    }
}
