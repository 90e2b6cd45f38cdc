using strange.extensions.command.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace BravoNor.Application
{
	/// <summary>
	/// Base for binders that register injections, mediators and commands on a context.
	/// </summary>
	public class MvcsContextBinder
	{
		/// <summary>
		/// Injections are bound first, then mediators, then commands; subclasses override only the
		/// steps they need.
		/// </summary>
		public void Bind(MVCSContext context)
		{
			BindInjections(context.injectionBinder);
			BindMediators(context.mediationBinder);
			BindCommands(context.commandBinder);
		}

		/// <summary>
		/// The defaults are empty, so a subclass that skips an override registers nothing for that
		/// step.
		/// </summary>
		public virtual void BindInjections(IInjectionBinder injectionBinder)
		{
		}

		public virtual void BindMediators(IMediationBinder mediationBinder)
		{
		}

		public virtual void BindCommands(ICommandBinder commandBinder)
		{
		}
	}
}
