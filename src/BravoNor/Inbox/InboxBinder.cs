/*
 * Binds InboxState as one shared instance, made available across contexts, so every injection
 * receives the same object.
 */
using BravoNor.Application;

namespace BravoNor.Inbox
{
    public class InboxBinder : MvcsContextBinder
    {
		public InboxBinder()
		{

		}

        public static InboxBinder GetInstance()
        {
            return new InboxBinder();
        }

        public override void BindInjections(strange.extensions.injector.api.IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<InboxState>().ToSingleton().CrossContext();
        }
    }
}
