/*
 * Throws a DivideByZeroException on purpose: Zero keeps its default of 0, so the division fails
 * and the lines after it never run.
 */
using UnityEngine;

public class WaysToCrash : MonoBehaviour {
    int Zero;
    public void DivideByZero()
    {
        Debug.LogWarning("DivideByZero called");
        int x = 42 / Zero;
        Zero = x * 0;
        Debug.LogWarning("DivideByZero should never get here");
    }
}
