/*
 * Base StrangeIoC context: each subclass names the signal that starts it, and every context
 * announces its start and its removal through ContextAddedSignal and ContextRemovedSignal.
 * addCoreComponents swaps the default command binder for a SignalCommandBinder singleton so that
 * commands can be bound to signals.
 */
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.Events;

namespace BravoNor
{
    public abstract class BaseContext : MVCSContext
    {
        protected BaseContext()
        {
        }

        protected BaseContext(MonoBehaviour view, bool autoStartup) : base(view, autoStartup)
        {
        }

        protected abstract Signal GetStartSignal();

        protected override void addCoreComponents()
        {
            base.addCoreComponents();
            // Drops the binding the base has just installed, so that ICommandBinder resolves to
            // SignalCommandBinder instead.
            injectionBinder.Unbind<ICommandBinder>();
            injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
        }

        public override void Launch()
        {
            Signal startSignal = GetStartSignal();
            // The start signal is dispatched before ContextAddedSignal, so its listeners run
            // first.
            startSignal.Dispatch();
            injectionBinder.GetInstance<Application.ContextAddedSignal>().Dispatch();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            injectionBinder.GetInstance<Application.ContextRemovedSignal>().Dispatch();
        }
    }
}
