
/*
 * Binds the chat controller as a singleton, the chat and profile views to their mediators, and
 * ChatShowViewSignal to its command.
 */
namespace IxlaRia
{
    public class ChatViewBinder : BinderHelper
    {
        public override void BindInjections()
        {
            this.BindTypeToSingleton<PlayerChatController>();
        }
        public override void BindMediators()
        {
            this.BindViewToMediator<PlayerChatView, PlayerChatMediator>();
            this.BindViewToMediator<PlayerProfileView, PlayerProfileMediator>();
        }
        public override void BindCommands()
        {
            // The messaging flag is read once, when commands are bound, and passed along with the
            // binding.
            bool showChatButton = IxlaRiaConfig.Instance.GetBool(GeneralConfigKey.EnableMessagingService);
            this.BindSignalToCommand<ChatShowViewSignal, ChatShowViewCommand>(showChatButton);
        }
    }
}
