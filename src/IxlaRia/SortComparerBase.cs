using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{
    /// <summary>
    /// Sort comparer object to be assigned to list view sort comparer, which allows the components
    /// of the listview to be ordered in a particular order
    /// </summary>
    public abstract class SortComparerBase : MonoBehaviour, IComparer<FriendRecord>
    {
        /// <summary>
        /// Default always returns 1; subclasses override to define the list order.
        /// </summary>
        public virtual int Compare(FriendRecord a, FriendRecord b)
        {
            return 1;
        }
    }
}
