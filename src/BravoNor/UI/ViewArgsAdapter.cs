/*
 * Applies struct data or GUI arguments onto a MonoBehaviour view; the struct is passed by ref, so
 * Apply can change the caller's copy.
 */
using UnityEngine;

namespace BravoNor.UI
{
    public interface ViewDataAdapter<in V, D> where V : MonoBehaviour where D: struct
    {
        void Apply(V view, ref D data);
    }

    public interface ViewGuiArgsAdapter<in V> where V : MonoBehaviour
    {
        void Apply(V view, GuiArguments args);
    }
}
