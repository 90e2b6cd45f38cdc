/*
 * Registers the Origin module's bindings. Every binding is a singleton shared across contexts, so
 * each command and handler gets the same client and signals. The error signal is mapped to
 * ShowOriginErrorCommand, so every dispatch shows a dialog.
 */
using BravoNor.Application;
using strange.extensions.injector.api;
using strange.extensions.command.api;

namespace BravoNor.Origin
{
    public class OriginBinder : MvcsContextBinder
    {
        public OriginBinder() { }

        /// <summary>
        /// Returns a new binder on each call, not a shared instance.
        /// </summary>
        public static OriginBinder GetInstance()
        {
            return new OriginBinder();
        }

        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            // The editor gets the canned responses; elsewhere the Origin client answers.
            if (DefineReader.GetInstance().IsEditor())
            {
                injectionBinder.Bind<IOriginClient>().To<EditorOriginClient>().ToSingleton().CrossContext();
            }
            else
            {
                injectionBinder.Bind<IOriginClient>().To<OriginSdkClient>().ToSingleton().CrossContext();
            }
            injectionBinder.Bind<OriginRecoveredTransactionHandler>().ToSingleton().CrossContext();
            injectionBinder.Bind<OriginDisconnectedSignal>().ToSingleton().CrossContext();
        }

        public override void BindCommands(ICommandBinder commandBinder)
        {
            // The signal's string and Action payload are injected into ShowOriginErrorCommand's
            // properties.
            commandBinder.Bind<OriginErrorSignal>().To<ShowOriginErrorCommand>();
        }
    }
}
