/*
 * Anything with a single parameterless Execute method.
 */
namespace BravoNor.Engine.Utilities
{
    public interface IExecutable
    {
        void Execute();
    }
}
