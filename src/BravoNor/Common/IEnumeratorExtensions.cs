using System.Collections;

namespace BravoNor.Common
{
  /// <summary>
  /// Extension methods for coroutines.
  /// </summary>
  public static class IEnumeratorExtensions
  {
    /// <summary>
    /// Convenience method for creating CoroutineMethods from Coroutines.
    /// </summary>
    public static CoroutineMethod ToCoroutineMethod(this IEnumerator coroutine)
    {
      return new CoroutineMethod(coroutine);
    }
  }
}
