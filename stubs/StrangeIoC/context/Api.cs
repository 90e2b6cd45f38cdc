// Stands in for StrangeIoC's strange.extensions.context.api: contexts, their keys and start-up flags.
using System;
using strange.extensions.injector.api;

namespace strange.extensions.context.api
{
	/// <summary>Names of the bindings every context makes for itself.</summary>
	public enum ContextKeys
	{
		/// <summary>The context, bound as IContext.</summary>
		CONTEXT,
		/// <summary>The context's root GameObject.</summary>
		CONTEXT_VIEW
	}

	[Flags]
	public enum ContextStartupFlags
	{
		/// <summary>The constructor maps the bindings and launches.</summary>
		AUTOMATIC = 0,
		/// <summary>Start must be called to map the bindings.</summary>
		MANUAL_MAPPING = 1,
		/// <summary>Launch must be called after the mapping.</summary>
		MANUAL_LAUNCH = 2
	}

	public interface IContext
	{
		/// <summary>Makes the core binders, maps the bindings and, unless launching is manual, launches.</summary>
		IContext Start();

		void Launch();

		/// <summary>Joins a later context to this one, sharing the cross-context bindings with it.</summary>
		IContext AddContext(IContext context);

		/// <summary>Takes a context away; it is told through OnRemove.</summary>
		IContext RemoveContext(IContext context);

		/// <summary>Injects a view and makes its mediators.</summary>
		void AddView(object view);

		/// <summary>Removes the mediators of a view.</summary>
		void RemoveView(object view);

		void OnRemove();
	}

	public interface ICrossContextCapable
	{
		ICrossContextInjectionBinder injectionBinder { get; set; }
	}
}
