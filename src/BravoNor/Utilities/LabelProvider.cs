/*
 * Delegate type for any parameterless method that returns a label string.
 */
namespace BravoNor.Utilities
{
    public delegate string LabelProvider();
}
