using System.Collections;

namespace BravoNor.Core.Systems {
    /// <summary>
    /// In-place quicksort over a non-generic IList, used so any list with an IComparer can be
    /// sorted without copying. Not stable: equal keys may change relative order.
    /// </summary>
    public struct ListSorter {
        private readonly IList Keys;
        private readonly IComparer Comparer;

        private ListSorter(IList keys, IComparer comparer) {
            // A null comparer falls back to the default comparer, so keys must then implement
            // IComparable.
            Comparer = comparer ?? System.Collections.Comparer.Default;
            Keys = keys;
        }

        public static void Sort(IList list, IComparer comparer) {
            var sorter = new ListSorter(list, comparer);
            // Empty list gives right = -1, so the loop never runs; a single element likewise
            // returns at once.
            sorter.QuickSort(0, list.Count - 1);
        }

        private void SwapIfGreaterWithItems(int a, int b) {
            if (a != b && Comparer.Compare(Keys[a], Keys[b]) > 0)
            {
                var temp = Keys[a];
                Keys[a] = Keys[b];
                Keys[b] = temp;
            }
        }

        private static int GetMedian(int low, int hi) {
            // Written as low + half the gap instead of (low + hi) / 2 so the sum cannot overflow
            // for large indices; e.g. low 4, hi 9 gives 6.
            return low + ((hi - low) >> 1);
        }

        internal void QuickSort(int left, int right) {
            while (left < right) {
                int loIndex = left, hiIndex = right;
                int pivot = GetMedian(loIndex, hiIndex);
                // pivot for items
                SwapIfGreaterWithItems(loIndex, pivot);
                SwapIfGreaterWithItems(loIndex, hiIndex);
                SwapIfGreaterWithItems(pivot, hiIndex);
                // The pivot value is cached because swaps below may move the element out of the
                // pivot index.
                var pivotValue = Keys[pivot];
                do {
                    // inv: forall i <= LO, Keys[i] <= Keys[PIVOT]
                    // loIndex = MIN { i | i >= LO INTER forall j, j >= i, Keys[j] >= Keys[PIVOT] }
                    while (Comparer.Compare(Keys[loIndex], pivotValue) < 0) loIndex++;
                    // inv: forall i >= HI, Keys[i] >= Keys[PIVOT]
                    // hiIndex = MAX { i | i <= HI INTER forall j, j <= i, Keys[j] <= Keys[PIVOT] }
                    while (Comparer.Compare(pivotValue, Keys[hiIndex]) < 0)
                        hiIndex--;
                    // assert: forall i < LO, Keys[i] <= Keys[PIVOT]
                    // assert: forall i > HI, Keys[i] >= Keys[PIVOT]
                    if (loIndex > hiIndex)
                        break;
                    // Equal indices mean both scans stopped on the same element, so no swap is
                    // needed; still step past it.
                    if (loIndex < hiIndex) {
                        var temp = Keys[loIndex];
                        Keys[loIndex] = Keys[hiIndex];
                        Keys[hiIndex] = temp;
                    }
                    // no overlap: keep narrowing
                    loIndex++;
                    hiIndex--;
                    // either we found a real mid or there are duplicates of the PIVOT
                } while (loIndex <= hiIndex);
                // assert: forall i <= HI, Keys[i] <= Keys[PIVOT] (lo check)
                // assert: forall i >= LO, Keys[i] >= Keys[PIVOT] (hi check)
                // first recurse on the smaller partition for recursion-depth
                // (i.e. stack depth) safety, and then use tail recursion (via
                // the while-loop) for the larger partition via "left = lo"
                if ((hiIndex - left) <= (right - loIndex))
                {
                    // Recursing only into the smaller side bounds stack depth to about log2(n);
                    // the larger side is handled by the next loop iteration.
                    if (left < hiIndex) QuickSort(left, hiIndex);
                    left = loIndex;
                }
                else
                {
                    if (loIndex < right) QuickSort(loIndex, right);
                    right = hiIndex;
                }
            }
        }
    }
}
