/*
 * Something that can be resolved and asked whether it has been.
 */
namespace BravoNor.Engine
{
    public interface Resolvable
    {
        void Resolve();
        bool IsResolved();
    }
}
