/*
 * Keeps a lookup from NonEntityViewId to ViewObject for views that are looked up by these ids
 * rather than by entity id.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Game
{
    [Serializable]
    public class NonEntityViewViewAlreadyAddedException : Exception
    {
        public NonEntityViewViewAlreadyAddedException(string message) : base(message)
        {
        }
    }

    public class NonEntityViewMapper
    {
        private readonly Dictionary<NonEntityViewId, ViewObject> ViewMap =
            new Dictionary<NonEntityViewId, ViewObject>();

        /// <summary>
        /// Returns null when the id isn't mapped.
        /// </summary>
        public ViewObject GetViewObject(NonEntityViewId viewId)
        {
            ViewObject viewObject;
            ViewMap.TryGetValue(viewId, out viewObject);
            return viewObject;
        }

        /// <summary>
        /// Throws ViewMapException both when the id is unmapped and when the mapped object isn't a
        /// T, because the as-cast yields null in either case.
        /// </summary>
        public T GetViewObject<T>(NonEntityViewId viewId) where T : class
        {
            var viewObject = GetViewObject(viewId) as T;
            if (viewObject == null)
            {
                throw new Editor.ViewMapException("View not mapped to " + typeof(T) + " for viewId " + viewId);
            }
            return viewObject;
        }

        /// <summary>
        /// A second add for an id already mapped is ignored and the first object stays; to replace
        /// it, remove the id first.
        /// </summary>
        public void AddViewObject(NonEntityViewId viewId, ViewObject viewObject)
        {
            if (false == ViewMap.ContainsKey(viewId))
            {
                ViewMap.Add(viewId, viewObject);
            }
        }

        [System.Diagnostics.Conditional("UNITY_ASSERTIONS")]
        private void TestIfViewObjectIsAdded(NonEntityViewId viewId)
        {
            if (ViewMap.ContainsKey(viewId))
            {
                throw new NonEntityViewViewAlreadyAddedException(string.Format("Trying to add duplicate key {0}", viewId));
            }
        }

        /// <summary>
        /// Removing an unmapped id does nothing.
        /// </summary>
        public void RemoveViewObject(NonEntityViewId viewId)
        {
            ViewMap.Remove(viewId);
        }
    }
}
