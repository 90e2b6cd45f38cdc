using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    // Strings are computed at compile-time
    public class BinderHelper
    {
        /// <summary>
        /// Rich-text color tags, available for wrapping command and signal names in log output.
        /// </summary>
        public const string COMMAND_COLOR = "<color=#58d68d>";
        public const string SIGNAL_COLOR = "<color=#f5b041>";
        public const string COLOR_POSTFIX = "</color>";

        /// <summary>
        /// Shared by every binder subclass; the Set methods must run before any Bind call, or these
        /// are null.
        /// </summary>
        protected static IInjectionBinder injectionBinder;
        protected static IMediationBinder mediationBinder;
        protected static ICommandBinder commandBinder;

        /// <summary>
        /// Placeholder that runs in place of a disabled command; its Execute does nothing.
        /// </summary>
        public class NullCommand<TSignal, TCommand> : Command
            where TSignal : BaseSignal
            where TCommand : Command
        {
            public override void Execute() { }
        }

        /// <summary>
        /// Placed ahead of the real command in sequence; its Execute does nothing.
        /// </summary>
        public class LogCommand<TSignal, TCommand> : Command
            where TSignal : BaseSignal
            where TCommand : Command
        {
            public override void Execute() { }
        }

        protected void BindTypeToSingleton<T>()
        {
            injectionBinder.Bind<T>().ToSingleton();
        }

        protected void BindTypeToSingleton<T, U>()
        {
            injectionBinder.Bind<T>().To<U>().ToSingleton();
        }

        /// <summary>
        /// Both T and U resolve to the same single instance of V.
        /// </summary>
        protected void BindTypesToSingleton<T, U, V>()
        {
            injectionBinder.Bind<T>().Bind<U>().To<V>().ToSingleton();
        }

        protected void BindViewToMediator<TView, TMediator>()
            where TView : View
            where TMediator : Mediator
        {
            mediationBinder.Bind<TView>().To<TMediator>();
        }

        protected void BindSignalToCommand<TSignal, TCommand>()
            where TSignal : BaseSignal
            where TCommand : Command
        {
            // Bind the signal to a logging command, and then the command we have asked for
            // We use commandBinder.To(...) to specify the run order
            commandBinder.Bind<TSignal>()
                .InSequence()
                .To<LogCommand<TSignal, TCommand>>()
                .To<TCommand>();
        }

        /// <summary>
        /// When disabled, the signal still has a binding, but only to a do-nothing command.
        /// </summary>
        protected void BindSignalToCommand<TSignal, TCommand>(bool featureEnabled)
            where TSignal : BaseSignal
            where TCommand : Command
        {
            if (featureEnabled)
            {
                // Bind the signal to a logging command, and then the command we have asked for
                // We use commandBinder.To(...) to specify the run order
                commandBinder.Bind<TSignal>()
                    .InSequence()
                    .To<LogCommand<TSignal, TCommand>>()
                    .To<TCommand>();
            }
            else
            {
                // Bind the signal to a logging null command which gets executed instead.
                // The subsequent command won't get called because of this null command.
                commandBinder.Bind<TSignal>().To<NullCommand<TSignal, TCommand>>();
            }
        }

        protected void BindSignalToCommands<TSignal, TCommand1, TCommand2>()
            where TSignal : BaseSignal
            where TCommand1 : Command
            where TCommand2 : Command
        {
            // Bind the signal to a logging command, and then the commands we have asked for
            // We use commandBinder.To(...) to specify the run order
            commandBinder.Bind<TSignal>()
                .InSequence()
                .To<LogCommand<TSignal, TCommand1>>()
                .To<LogCommand<TSignal, TCommand2>>()
                .To<TCommand1>()
                .To<TCommand2>();
        }

        /// <summary>
        /// When disabled, both commands are swapped for do-nothing commands in the same sequence.
        /// </summary>
        protected void BindSignalToCommands<TSignal, TCommand1, TCommand2>(bool featureEnabled)
            where TSignal : BaseSignal
            where TCommand1 : Command
            where TCommand2 : Command
        {
            if (featureEnabled)
            {
                // Bind the signal to a logging command, and then the commands we have asked for
                // We use commandBinder.To(...) to specify the run order
                commandBinder.Bind<TSignal>()
                    .InSequence()
                    .To<LogCommand<TSignal, TCommand1>>()
                    .To<LogCommand<TSignal, TCommand2>>()
                    .To<TCommand1>()
                    .To<TCommand2>();
            }
            else
            {
                commandBinder.Bind<TSignal>()
                    .InSequence()
                    .To<NullCommand<TSignal, TCommand1>>()
                    .To<NullCommand<TSignal, TCommand2>>();
            }
        }

        /// <summary>
        /// Static setter, so every binder instance shares the binder set here.
        /// </summary>
        public static void SetInjectionBinder(IInjectionBinder injectionBinder_)
        {
            injectionBinder = injectionBinder_;
        }

        public static void SetMediationBinder(IMediationBinder mediationBinder_)
        {
            mediationBinder = mediationBinder_;
        }

        public static void SetCommandBinder(ICommandBinder commandBinder_)
        {
            commandBinder = commandBinder_;
        }

        /// <summary>
        /// Subclasses override these three; the base versions bind nothing.
        /// </summary>
        public virtual void BindInjections() { }

        public virtual void BindMediators() { }

        public virtual void BindCommands() { }
    }
}
