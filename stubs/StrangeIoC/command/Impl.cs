// Stands in for StrangeIoC's strange.extensions.command.impl: commands and the binders that run them when their trigger fires.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.api;
using strange.framework.api;

namespace strange.extensions.command.impl
{
	/// <summary>A unit of work made, injected and executed when its trigger fires.</summary>
	public class Command
	{
		[Inject]
		public IInjectionBinder injectionBinder { get; set; }

		[Inject]
		public ICommandBinder commandBinder { get; set; }

		public bool retain { get; private set; }

		internal CommandRun run;
		internal bool finished;

		public virtual void Execute()
		{
		}

		/// <summary>Keeps the command (and a sequence behind it) running after Execute returns, until Release.</summary>
		public virtual void Retain()
		{
			retain = true;
		}

		public virtual void Release()
		{
			retain = false;
			if (run != null)
			{
				run.Finished(this);
			}
		}

		/// <summary>Ends the command and stops the sequence it belongs to.</summary>
		public virtual void Fail()
		{
			retain = false;
			if (run != null)
			{
				run.Failed(this);
			}
		}
	}

	public class CommandBinding : ICommandBinding
	{
		internal readonly object trigger;
		internal readonly List<Type> commands = new List<Type>();
		internal readonly List<ExecuteActionCommandBindingCompletionHandler> completionHandlers = new List<ExecuteActionCommandBindingCompletionHandler>();
		internal bool isSequence;
		internal bool isOneOff;

		internal CommandBinding(object trigger)
		{
			this.trigger = trigger;
		}

		public ICommandBinding To<T>()
		{
			commands.Add(typeof(T));
			return this;
		}

		IBinding IBinding.To<T>()
		{
			return To<T>();
		}

		public ICommandBinding InSequence()
		{
			isSequence = true;
			return this;
		}

		public ICommandBinding Once()
		{
			isOneOff = true;
			return this;
		}

		public ICommandBinding OnCompletion(ExecuteActionCommandBindingCompletionHandler handler)
		{
			completionHandlers.Add(handler);
			return this;
		}
	}

	/// <summary>One firing of a binding: makes and runs its commands, in sequence or all at once.</summary>
	internal class CommandRun
	{
		private readonly CommandBinder Binder;
		private readonly CommandBinding Binding;
		private readonly Type[] Commands;
		private readonly List<Type> ArgumentTypes;
		private readonly object[] Arguments;
		private int Next;
		private int Pending;
		private bool Stopped;

		internal CommandRun(CommandBinder binder, CommandBinding binding, List<Type> argumentTypes, object[] arguments)
		{
			Binder = binder;
			Binding = binding;
			Commands = binding.commands.ToArray();
			ArgumentTypes = argumentTypes;
			Arguments = arguments;
		}

		internal void Start()
		{
			if (Commands.Length == 0)
			{
				Complete();
			}
			else if (Binding.isSequence)
			{
				RunNext();
			}
			else
			{
				Pending = Commands.Length;
				foreach (Type type in Commands)
				{
					Run(type);
				}
			}
		}

		private void RunNext()
		{
			Run(Commands[Next++]);
		}

		private void Run(Type type)
		{
			Command command = Binder.CreateCommand(type, ArgumentTypes, Arguments);
			command.run = this;
			command.Execute();
			if (!command.retain)
			{
				Finished(command);
			}
		}

		internal void Finished(Command command)
		{
			if (command.finished || command.retain)
			{
				return;
			}
			command.finished = true;
			if (Stopped)
			{
				return;
			}
			if (Binding.isSequence ? Next < Commands.Length : --Pending > 0)
			{
				if (Binding.isSequence)
				{
					RunNext();
				}
				return;
			}
			Complete();
		}

		internal void Failed(Command command)
		{
			command.finished = true;
			Stopped = true;
		}

		private void Complete()
		{
			foreach (ExecuteActionCommandBindingCompletionHandler handler in Binding.completionHandlers.ToArray())
			{
				handler.OnCompletion();
			}
		}
	}

	/// <summary>Binds triggers to commands; a trigger fires through ReactTo.</summary>
	public class CommandBinder : ICommandBinder
	{
		private readonly List<CommandBinding> bindings = new List<CommandBinding>();

		[Inject]
		public IInjectionBinder injectionBinder { get; set; }

		public ICommandBinding Bind<T>()
		{
			return Bind(typeof(T));
		}

		IBinding IBinder.Bind<T>()
		{
			return Bind<T>();
		}

		public virtual ICommandBinding Bind(object trigger)
		{
			CommandBinding binding = Find(trigger);
			if (binding == null)
			{
				binding = new CommandBinding(trigger);
				bindings.Add(binding);
			}
			return binding;
		}

		public void Unbind<T>()
		{
			Unbind(typeof(T));
		}

		public virtual void Unbind(object trigger)
		{
			bindings.RemoveAll(b => Equals(b.trigger, trigger));
		}

		/// <summary>Runs the commands bound to the trigger, each injected with the arguments by their types.</summary>
		public void ReactTo(object trigger, List<Type> argumentTypes, object[] arguments)
		{
			CommandBinding binding = Find(trigger);
			if (binding == null)
			{
				return;
			}
			if (binding.isOneOff)
			{
				Unbind(trigger);
			}
			new CommandRun(this, binding, argumentTypes ?? new List<Type>(), arguments ?? new object[0]).Start();
		}

		protected CommandBinding Find(object trigger)
		{
			return bindings.Find(b => Equals(b.trigger, trigger));
		}

		/// <summary>The arguments are bound by type only while the command is made and injected.</summary>
		internal Command CreateCommand(Type type, List<Type> argumentTypes, object[] arguments)
		{
			var binder = (InjectionBinder)injectionBinder;
			var temporary = new List<IInjectionBinding>();
			for (int i = 0; i < argumentTypes.Count; i++)
			{
				temporary.Add(binder.BindTemporaryValue(argumentTypes[i], arguments[i]));
			}
			try
			{
				return (Command)binder.Instantiate(type);
			}
			finally
			{
				foreach (IInjectionBinding binding in temporary)
				{
					binder.RemoveBinding(binding);
				}
			}
		}
	}

	/// <summary>A command binder whose triggers are signals: binding a signal listens to it, and each dispatch runs the commands with its arguments.</summary>
	public class SignalCommandBinder : CommandBinder
	{
		public override ICommandBinding Bind(object trigger)
		{
			IBaseSignal signal = Resolve(trigger);
			signal.AddBaseListener(ReactToSignal);
			return base.Bind(signal);
		}

		public override void Unbind(object trigger)
		{
			IBaseSignal signal = Resolve(trigger);
			signal.RemoveBaseListener(ReactToSignal);
			base.Unbind(signal);
		}

		private void ReactToSignal(IBaseSignal signal, object[] arguments)
		{
			ReactTo(signal, signal.GetTypes(), arguments);
		}

		/// <summary>A signal type is taken from the injection binder, which binds it as a singleton if it is not bound yet.</summary>
		private IBaseSignal Resolve(object trigger)
		{
			var type = trigger as Type;
			if (type == null)
			{
				return (IBaseSignal)trigger;
			}
			var binder = (InjectionBinder)injectionBinder;
			if (!binder.IsBound(type))
			{
				binder.Bind(type).ToSingleton();
			}
			return (IBaseSignal)binder.GetInstance(type, null);
		}
	}
}
