/*
 * Initializes the Origin client and fails the command when InitializeOrigin returns false.
 */
namespace BravoNor.Origin
{
    public class InitOriginCommand : OriginCommandBase
    {
        public InitOriginCommand() { }

        protected override void OnExecute()
        {
            if (!Client.InitializeOrigin())
            {
                Fail();
            }
        }
    }
}
