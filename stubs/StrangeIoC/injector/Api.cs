// Stands in for StrangeIoC's strange.extensions.injector.api: the injection binder, its bindings and the injector.
using System;
using strange.extensions.reflector.impl;
using strange.extensions.injector.impl;
using strange.framework.api;

namespace strange.extensions.injector.api
{
	public enum InjectionBindingScope
	{
		SINGLE_CONTEXT,
		CROSS_CONTEXT
	}

	/// <summary>Maps a type (and an optional name) to a concrete type, a singleton or a value.</summary>
	public interface IInjectionBinding : IBinding
	{
		IInjectionBinding Bind<T>();

		new IInjectionBinding To<T>();

		/// <summary>A Type binds to that type; anything else binds as a value.</summary>
		IInjectionBinding To(object value);

		IInjectionBinding ToSingleton();

		IInjectionBinding ToValue(object value);

		IInjectionBinding ToName(object name);

		/// <summary>Moves the binding to the binder shared by every context.</summary>
		IInjectionBinding CrossContext();
	}

	public interface IInjectionBinder : IBinder
	{
		IInjector injector { get; set; }

		new IInjectionBinding Bind<T>();

		IInjectionBinding Bind(Type key);

		T GetInstance<T>();

		T GetInstance<T>(object name);

		object GetInstance(Type key);

		object GetInstance(Type key, object name);

		IInjectionBinding GetBinding<T>();

		void Unbind<T>();

		void Unbind(Type key);

		void Unbind(Type key, object name);
	}

	/// <summary>An injection binder that falls back on the binder shared across contexts.</summary>
	public interface ICrossContextInjectionBinder : IInjectionBinder
	{
		IInjectionBinder CrossContextBinder { get; set; }
	}

	/// <summary>Builds and injects instances for a binder.</summary>
	public interface IInjector
	{
		IInjectionBinder binder { get; set; }

		ReflectionBinder reflector { get; set; }

		InjectorFactory factory { get; set; }

		/// <summary>Fills the [Inject] members of an existing object, then runs its [PostConstruct] methods.</summary>
		object Inject(object target);
	}

	public class InjectionException : Exception
	{
		public InjectionException(string message) : base(message)
		{
		}
	}
}
