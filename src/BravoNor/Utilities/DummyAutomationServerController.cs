/*
 * Satisfies the automation server interface with methods that do nothing.
 */
namespace BravoNor.Utilities
{
    public class DummyAutomationServerController : AutomationServerControllerInterface
    {
        public void StartServer(int port)
        {
        }

        public void SendMessage(string message)
        {
        }
    }
}
