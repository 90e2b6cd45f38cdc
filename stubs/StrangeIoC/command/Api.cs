// Stands in for StrangeIoC's strange.extensions.command.api: the command binder and its bindings.
using System;
using strange.framework.api;

namespace strange.extensions.command.api
{
	/// <summary>A trigger (a signal) bound to the commands it runs.</summary>
	public interface ICommandBinding : IBinding
	{
		new ICommandBinding To<T>();

		/// <summary>Each command waits for the one before it (a retained one until it is released); a failure stops the rest.</summary>
		ICommandBinding InSequence();

		/// <summary>The binding is dropped after its first run.</summary>
		ICommandBinding Once();

		/// <summary>The handler runs when every command of a run has finished without failing.</summary>
		ICommandBinding OnCompletion(ExecuteActionCommandBindingCompletionHandler handler);
	}

	public interface ICommandBinder : IBinder
	{
		/// <summary>Adds to the trigger's binding if it has one, else makes one.</summary>
		new ICommandBinding Bind<T>();

		ICommandBinding Bind(object trigger);

		void Unbind<T>();

		void Unbind(object trigger);
	}

	/// <summary>Runs an action when a command binding completes.</summary>
	public class ExecuteActionCommandBindingCompletionHandler
	{
		private readonly Action Action;

		public ExecuteActionCommandBindingCompletionHandler(Action action)
		{
			Action = action;
		}

		public void OnCompletion()
		{
			Action();
		}
	}
}
