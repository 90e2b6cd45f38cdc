// Stands in for StrangeIoC's strange.extensions.injector.impl: bindings, the binder that holds them and the injector that builds from them.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.injector.api;
using strange.extensions.reflector.impl;
using strange.framework.api;

namespace strange.extensions.injector.impl
{
	public class InjectionBinding : IInjectionBinding
	{
		internal readonly List<Type> keys = new List<Type>();
		internal object name;
		internal Type concrete;
		internal bool singleton;
		internal bool hasValue;
		internal object value;
		internal bool valueInjected;
		private InjectionBinder binder;

		internal InjectionBinding(InjectionBinder binder, Type key)
		{
			this.binder = binder;
			keys.Add(key);
		}

		public IInjectionBinding Bind<T>()
		{
			keys.Add(typeof(T));
			return this;
		}

		public IInjectionBinding To<T>()
		{
			return To(typeof(T));
		}

		IBinding IBinding.To<T>()
		{
			return To<T>();
		}

		public IInjectionBinding To(object target)
		{
			var type = target as Type;
			if (type == null)
			{
				return ToValue(target);
			}
			concrete = type;
			return this;
		}

		public IInjectionBinding ToSingleton()
		{
			singleton = true;
			return this;
		}

		public IInjectionBinding ToValue(object target)
		{
			hasValue = true;
			value = target;
			valueInjected = false;
			return this;
		}

		public IInjectionBinding ToName(object bindingName)
		{
			name = bindingName;
			return this;
		}

		public IInjectionBinding CrossContext()
		{
			var shared = binder.SharedBinder;
			if (shared != null && shared != binder)
			{
				binder.Remove(this);
				binder = shared;
				shared.Add(this);
			}
			return this;
		}

		internal bool Matches(Type key, object bindingName)
		{
			return keys.Contains(key) && Equals(name, bindingName);
		}
	}

	public class InjectionBinder : IInjectionBinder
	{
		private readonly List<InjectionBinding> bindings = new List<InjectionBinding>();

		public InjectionBinder()
		{
			injector = new Injector { binder = this };
		}

		public IInjector injector { get; set; }

		/// <summary>The binder that CrossContext() moves bindings to; none for a plain binder.</summary>
		internal virtual InjectionBinder SharedBinder
		{
			get { return null; }
		}

		public IInjectionBinding Bind<T>()
		{
			return Bind(typeof(T));
		}

		IBinding IBinder.Bind<T>()
		{
			return Bind<T>();
		}

		public IInjectionBinding Bind(Type key)
		{
			var binding = new InjectionBinding(this, key);
			Add(binding);
			return binding;
		}

		public T GetInstance<T>()
		{
			return (T)GetInstance(typeof(T), null);
		}

		public T GetInstance<T>(object name)
		{
			return (T)GetInstance(typeof(T), name);
		}

		public object GetInstance(Type key)
		{
			return GetInstance(key, null);
		}

		public virtual object GetInstance(Type key, object name)
		{
			InjectionBinding binding = Find(key, name);
			if (binding == null)
			{
				throw new InjectionException("No binding for " + key + (name == null ? "" : " named " + name) + ".");
			}
			return ((Injector)injector).Instantiate(binding, key);
		}

		/// <summary>The binding for the type without a name, here or in the shared binder; null when it is unbound.</summary>
		public IInjectionBinding GetBinding<T>()
		{
			return Find(typeof(T), null);
		}

		public void Unbind<T>()
		{
			Unbind(typeof(T), null);
		}

		public void Unbind(Type key)
		{
			Unbind(key, null);
		}

		public void Unbind(Type key, object name)
		{
			lock (bindings)
			{
				foreach (InjectionBinding binding in bindings.ToArray())
				{
					if (binding.Matches(key, name))
					{
						binding.keys.Remove(key);
						if (binding.keys.Count == 0)
						{
							bindings.Remove(binding);
						}
					}
				}
			}
		}

		/// <summary>The latest binding for the key and name, here or in the shared binder.</summary>
		internal virtual InjectionBinding Find(Type key, object name)
		{
			lock (bindings)
			{
				for (int i = bindings.Count - 1; i >= 0; i--)
				{
					if (bindings[i].Matches(key, name))
					{
						return bindings[i];
					}
				}
			}
			return null;
		}

		internal bool IsBound(Type key)
		{
			return Find(key, null) != null;
		}

		/// <summary>A value bound over any other binding for the type until RemoveBinding; it is not injected.</summary>
		internal IInjectionBinding BindTemporaryValue(Type key, object value)
		{
			var binding = new InjectionBinding(this, key);
			binding.ToValue(value);
			binding.valueInjected = true;
			Add(binding);
			return binding;
		}

		internal void RemoveBinding(IInjectionBinding binding)
		{
			Remove((InjectionBinding)binding);
		}

		/// <summary>Makes and injects an instance of the type without a binding for it.</summary>
		internal object Instantiate(Type type)
		{
			return ((Injector)injector).Create(type, null);
		}

		internal void Add(InjectionBinding binding)
		{
			lock (bindings)
			{
				bindings.Add(binding);
			}
		}

		internal void Remove(InjectionBinding binding)
		{
			lock (bindings)
			{
				bindings.Remove(binding);
			}
		}
	}

	/// <summary>A context's binder: its own bindings first, then those shared by all contexts.</summary>
	public class CrossContextInjectionBinder : InjectionBinder, ICrossContextInjectionBinder
	{
		public IInjectionBinder CrossContextBinder { get; set; }

		internal override InjectionBinder SharedBinder
		{
			get { return CrossContextBinder as InjectionBinder; }
		}

		internal override InjectionBinding Find(Type key, object name)
		{
			InjectionBinding binding = base.Find(key, name);
			if (binding == null && SharedBinder != null && SharedBinder != this)
			{
				binding = SharedBinder.Find(key, name);
			}
			return binding;
		}
	}

	/// <summary>Creates instances, calling the chosen constructor with its arguments.</summary>
	public class InjectorFactory
	{
		public object Create(Type type, object[] arguments)
		{
			if (type.IsInterface || type.IsAbstract)
			{
				throw new InjectionException("Cannot create " + type + ": it is abstract and bound to no concrete type.");
			}
			try
			{
				return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, arguments, null);
			}
			catch (TargetInvocationException e)
			{
				throw Injector.Unwrap(e);
			}
		}
	}

	public class Injector : IInjector
	{
		public Injector()
		{
			reflector = new ReflectionBinder();
			factory = new InjectorFactory();
		}

		public IInjectionBinder binder { get; set; }

		public ReflectionBinder reflector { get; set; }

		public InjectorFactory factory { get; set; }

		/// <summary>A value is injected the first time it is handed out; a singleton is made once; anything else is made anew.</summary>
		internal object Instantiate(InjectionBinding binding, Type key)
		{
			if (binding.hasValue)
			{
				if (!binding.valueInjected)
				{
					binding.valueInjected = true;
					if (binding.value != null)
					{
						Inject(binding.value);
					}
				}
				return binding.value;
			}
			Type type = binding.concrete ?? key;
			if (!binding.singleton)
			{
				return Create(type, null);
			}
			return Create(type, binding);
		}

		/// <summary>Calls the constructor, stores a singleton before filling it (so two singletons may refer to each other), then injects.</summary>
		internal object Create(Type type, InjectionBinding singletonBinding)
		{
			ReflectedClass reflected = reflector.Get(type);
			var arguments = new object[reflected.constructorParameters.Length];
			for (int i = 0; i < arguments.Length; i++)
			{
				arguments[i] = binder.GetInstance(reflected.constructorParameters[i], null);
			}
			object instance = factory.Create(type, arguments);
			if (singletonBinding != null)
			{
				singletonBinding.hasValue = true;
				singletonBinding.valueInjected = true;
				singletonBinding.value = instance;
			}
			return Inject(instance);
		}

		public object Inject(object target)
		{
			ReflectedClass reflected = reflector.Get(target.GetType());
			try
			{
				foreach (InjectionPoint point in reflected.injectionPoints)
				{
					point.setter(target, binder.GetInstance(point.type, point.name));
				}
				foreach (MethodInfo method in reflected.postConstructors)
				{
					method.Invoke(target, null);
				}
			}
			catch (TargetInvocationException e)
			{
				throw Unwrap(e);
			}
			return target;
		}

		/// <summary>Rethrows what a constructor, setter or [PostConstruct] method threw, keeping its stack.</summary>
		internal static Exception Unwrap(TargetInvocationException e)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
			return e;
		}
	}
}
