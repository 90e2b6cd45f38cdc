// Stands in for StrangeIoC's Context and CrossContext (strange.extensions.context.impl): start-up order, the first context and cross-context bindings.
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;

namespace strange.extensions.context.impl
{
	public class Context : IContext
	{
		/// <summary>The first context made; later contexts join it and share its cross-context bindings.</summary>
		public static IContext firstContext;

		private bool AutoLaunch;
		private bool Cored;

		public Context()
		{
			Join();
		}

		/// <summary>The core binders are made here, as StrangeIoC does; Start maps the bindings and launches only when autoStartup is set.</summary>
		public Context(object view, bool autoStartup)
		{
			contextView = view;
			AutoLaunch = autoStartup;
			Join();
			Core();
		}

		/// <summary>Maps the bindings here unless MANUAL_MAPPING; launches then unless MANUAL_LAUNCH.</summary>
		public Context(object view, ContextStartupFlags flags)
		{
			contextView = view;
			AutoLaunch = (flags & ContextStartupFlags.MANUAL_LAUNCH) == 0;
			Join();
			if ((flags & ContextStartupFlags.MANUAL_MAPPING) == 0)
			{
				Start();
			}
		}

		/// <summary>The context's root: the GameObject of its ContextView.</summary>
		public object contextView { get; set; }

		private void Join()
		{
			if (firstContext == null)
			{
				firstContext = this;
			}
		}

		private void Core()
		{
			if (Cored) return;
			Cored = true;
			instantiateCore();
			addCoreComponents();
		}

		public virtual IContext Start()
		{
			Core();
			mapBindings();
			postBindings();
			if (AutoLaunch)
			{
				Launch();
			}
			return this;
		}

		public virtual void Launch()
		{
		}

		protected virtual void instantiateCore()
		{
		}

		protected virtual void addCoreComponents()
		{
		}

		protected virtual void mapBindings()
		{
		}

		protected virtual void postBindings()
		{
		}

		public virtual IContext AddContext(IContext context)
		{
			return this;
		}

		public virtual IContext RemoveContext(IContext context)
		{
			if (context == firstContext)
			{
				firstContext = null;
			}
			context.OnRemove();
			return this;
		}

		public virtual void AddView(object view)
		{
		}

		public virtual void RemoveView(object view)
		{
		}

		public virtual void OnRemove()
		{
		}
	}

	/// <summary>A context whose injection binder falls back on bindings shared by all contexts; the first context owns them.</summary>
	public class CrossContext : Context, ICrossContextCapable
	{
		public CrossContext()
		{
		}

		public CrossContext(object view, bool autoStartup) : base(view, autoStartup)
		{
		}

		public CrossContext(object view, ContextStartupFlags flags) : base(view, flags)
		{
		}

		public ICrossContextInjectionBinder injectionBinder { get; set; }

		protected override void instantiateCore()
		{
			injectionBinder = new CrossContextInjectionBinder();
			if (firstContext == this || !(firstContext is ICrossContextCapable))
			{
				injectionBinder.CrossContextBinder = new InjectionBinder();
			}
			else
			{
				firstContext.AddContext(this);
			}
		}

		protected override void addCoreComponents()
		{
			injectionBinder.Bind<IInjectionBinder>().ToValue(injectionBinder);
			injectionBinder.Bind<IInjector>().ToValue(injectionBinder.injector);
			injectionBinder.Bind<IContext>().ToValue(this).ToName(ContextKeys.CONTEXT);
		}

		public override IContext AddContext(IContext context)
		{
			var child = context as ICrossContextCapable;
			if (child != null && child.injectionBinder != null)
			{
				child.injectionBinder.CrossContextBinder = injectionBinder.CrossContextBinder;
			}
			return this;
		}
	}
}
