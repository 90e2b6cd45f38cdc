using BravoNor.Engine.Utilities;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Does nothing: the answer to a reply of no known type.
    /// </summary>
    public class NullExecutable : IExecutable
    {
        public void Execute()
        {
        }
    }
}
