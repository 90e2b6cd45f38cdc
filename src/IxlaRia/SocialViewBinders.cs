
/*
 * Registers SocialViewStatusEventSignal as a singleton and routes SocialViewsSetVisibilitySignal
 * to SocialViewsSetVisibilityCommand.
 */
namespace IxlaRia
{
    public class SocialViewBinders : BinderHelper
    {
        public override void BindInjections()
        {
            this.BindTypeToSingleton<SocialViewStatusEventSignal>();
        }
        public override void BindCommands()
        {
            this.BindSignalToCommand<SocialViewsSetVisibilitySignal, SocialViewsSetVisibilityCommand>();
        }
    }
}
