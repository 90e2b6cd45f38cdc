using System.Collections.Generic;
using System;

namespace BravoNor.Common
{
  public abstract class ListUtils
  {
    protected ListUtils() {}

    /// <summary>
    /// Performs a "cyclic permutation" on the list, meaning that it rotates the elements to the left so that the
    /// element which is currently the first element in the list is put at the end. This is done repeatedly until
    /// the element specified is at the front of the list. The number of elements on the left and right remains consistent.
    /// </summary>
    public static void CycleElementToFrontOfList<T>(List<T> list, T firstElement) {
      List<T> oldList = new List<T>(list.Count);
      oldList.AddRange(list);
      int startingIndex = list.FindIndex(t => t.Equals(firstElement));
      for (int i=0; i<list.Count; i++) {
        int oldIndex = (startingIndex + i) % list.Count;
        list[i] = oldList[oldIndex];
      }
    }
  }
}
