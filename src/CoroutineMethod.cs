using System;
using System.Collections;

/// <summary>
/// The point of this class is to allow you to detect when your MoveNext function is complete,
/// this will fire a Complete event that you can subscribe to via the method you started it
/// with a callback
/// Does NOT inherit from IEnumerator, and does not follow the exception rules of IEnumerator
/// </summary>
public class CoroutineMethod
{
    readonly IEnumerator Coroutine;

    /// <summary>
    /// An empty delegate is attached so that Complete can be raised without a null check.
    /// </summary>
    public event EventHandler Complete = delegate { };

    public CoroutineMethod(IEnumerator coroutine)
    {
        Coroutine = coroutine;
    }
    public object Current
    {
        get
        {
            return Coroutine.Current;
        }
    }
    public bool MoveNext()
    {
        bool moveNext = Coroutine.MoveNext();
        if (!moveNext)
        {
            // Complete fires every time MoveNext returns false, so it can fire more than once if
            // the caller keeps stepping.
            Complete(this, null);
        }

        return moveNext;
    }
}
