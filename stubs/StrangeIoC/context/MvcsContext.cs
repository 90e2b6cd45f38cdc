// Stands in for StrangeIoC's MVCSContext and ContextView (strange.extensions.context.impl): the context that holds the command and mediation binders, and the MonoBehaviour at the root of a context.
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.impl
{
	/// <summary>The root of a context: it holds the context, and takes it away when destroyed.</summary>
	public class ContextView : MonoBehaviour
	{
		public IContext context { get; set; }

		protected virtual void OnDestroy()
		{
			if (context != null && Context.firstContext != null)
			{
				Context.firstContext.RemoveContext(context);
			}
		}
	}

	/// <summary>A cross context with a command binder, a mediation binder and its view's GameObject bound as CONTEXT_VIEW.</summary>
	public class MVCSContext : CrossContext
	{
		private ICommandBinder CommandBinder;
		private IMediationBinder MediationBinder;

		public MVCSContext()
		{
		}

		public MVCSContext(MonoBehaviour view, bool autoStartup) : base(view.gameObject, autoStartup)
		{
		}

		public MVCSContext(MonoBehaviour view, ContextStartupFlags flags) : base(view.gameObject, flags)
		{
		}

		/// <summary>Taken from the injection binder on first use, so a binder rebound in addCoreComponents is the one used.</summary>
		public ICommandBinder commandBinder
		{
			get { return CommandBinder ?? (CommandBinder = injectionBinder.GetInstance<ICommandBinder>()); }
			set { CommandBinder = value; }
		}

		public IMediationBinder mediationBinder
		{
			get { return MediationBinder ?? (MediationBinder = injectionBinder.GetInstance<IMediationBinder>()); }
			set { MediationBinder = value; }
		}

		protected override void addCoreComponents()
		{
			base.addCoreComponents();
			injectionBinder.Bind<ICommandBinder>().To<CommandBinder>().ToSingleton();
			injectionBinder.Bind<IMediationBinder>().To<MediationBinder>().ToSingleton();
			injectionBinder.Bind<GameObject>().ToValue(contextView).ToName(ContextKeys.CONTEXT_VIEW);
		}

		public override void AddView(object view)
		{
			var component = view as View;
			if (component != null)
			{
				if (component.registeredWithContext)
				{
					return;
				}
				component.Registered(this);
				// As the mediation binder does, the views below it that have not registered yet register first.
				View[] below = component.GetComponentsInChildren<View>(true);
				for (int i = below.Length - 1; i >= 0; i--) if (below[i] != component) AddView(below[i]);
			}
			((MediationBinder)mediationBinder).RegisterView((MonoBehaviour)view);
		}

		public override void RemoveView(object view)
		{
			((MediationBinder)mediationBinder).UnregisterView((MonoBehaviour)view);
		}
	}
}
