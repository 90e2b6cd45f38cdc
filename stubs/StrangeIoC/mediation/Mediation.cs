// Stands in for StrangeIoC's mediation (strange.extensions.mediation.api/impl): views that register with their context, and the mediators made for them.
using System;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.framework.api;
using UnityEngine;

namespace strange.extensions.mediation.api
{
	/// <summary>Something a context can register and mediate.</summary>
	public interface IView
	{
	}

	/// <summary>A view type bound to the mediators made for each of its instances.</summary>
	public interface IMediationBinding : IBinding
	{
		new IMediationBinding To<T>();

		IMediationBinding ToMediator<T>();
	}

	public interface IMediationBinder : IBinder
	{
		/// <summary>Adds to the view type's binding if it has one, else makes one.</summary>
		new IMediationBinding Bind<T>();

		IMediationBinding BindView<T>();

		void Unbind<T>();
	}
}

namespace strange.extensions.mediation.impl
{
	public class MediationBinding : IMediationBinding
	{
		internal readonly Type view;
		internal readonly List<Type> mediators = new List<Type>();

		internal MediationBinding(Type view)
		{
			this.view = view;
		}

		public IMediationBinding To<T>()
		{
			if (!mediators.Contains(typeof(T)))
			{
				mediators.Add(typeof(T));
			}
			return this;
		}

		IBinding IBinding.To<T>()
		{
			return To<T>();
		}

		public IMediationBinding ToMediator<T>()
		{
			return To<T>();
		}
	}

	/// <summary>Injects each view a context registers and makes the mediators bound to its exact type.</summary>
	public class MediationBinder : IMediationBinder
	{
		private readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();
		private readonly Dictionary<MonoBehaviour, List<Mediator>> mediated = new Dictionary<MonoBehaviour, List<Mediator>>();

		[Inject]
		public IInjectionBinder injectionBinder { get; set; }

		public IMediationBinding Bind<T>()
		{
			MediationBinding binding;
			if (!bindings.TryGetValue(typeof(T), out binding))
			{
				binding = new MediationBinding(typeof(T));
				bindings[typeof(T)] = binding;
			}
			return binding;
		}

		IBinding IBinder.Bind<T>()
		{
			return Bind<T>();
		}

		public IMediationBinding BindView<T>()
		{
			return Bind<T>();
		}

		public void Unbind<T>()
		{
			bindings.Remove(typeof(T));
		}

		/// <summary>Injects the view, then makes each bound mediator on the view's GameObject, injects it (with the view under its type) and registers it.</summary>
		public void RegisterView(MonoBehaviour view)
		{
			var binder = (InjectionBinder)injectionBinder;
			binder.injector.Inject(view);
			MediationBinding binding;
			if (!bindings.TryGetValue(view.GetType(), out binding))
			{
				return;
			}
			var mediators = new List<Mediator>();
			mediated[view] = mediators;
			foreach (Type mediatorType in binding.mediators)
			{
				var mediator = (Mediator)view.gameObject.AddComponent(mediatorType);
				mediators.Add(mediator);
				// The view is bound under its class and the classes it derives from, for the mediator's injection only.
				var viewBindings = new List<IInjectionBinding>();
				for (Type type = view.GetType(); type != typeof(View) && type != typeof(MonoBehaviour); type = type.BaseType)
				{
					viewBindings.Add(binder.BindTemporaryValue(type, view));
				}
				try
				{
					binder.injector.Inject(mediator);
				}
				finally
				{
					viewBindings.ForEach(binder.RemoveBinding);
				}
				mediator.OnRegister();
			}
		}

		/// <summary>Tells each mediator of the view it is removed, then destroys it.</summary>
		public void UnregisterView(MonoBehaviour view)
		{
			List<Mediator> mediators;
			if (!mediated.TryGetValue(view, out mediators))
			{
				return;
			}
			mediated.Remove(view);
			foreach (Mediator mediator in mediators)
			{
				mediator.OnRemove();
				UnityEngine.Object.Destroy(mediator);
			}
		}
	}

	/// <summary>A MonoBehaviour that registers with the context of the nearest ContextView above it when it wakes (or, failing that, with the first context when it starts) and unregisters when destroyed.</summary>
	public class View : MonoBehaviour, IView
	{
		private IContext Context;

		internal bool registeredWithContext;

		protected virtual void Awake()
		{
			if (!registeredWithContext)
			{
				RegisterWithContext(false);
			}
		}

		protected virtual void Start()
		{
			if (!registeredWithContext)
			{
				RegisterWithContext(true);
			}
		}

		protected virtual void OnDestroy()
		{
			if (registeredWithContext && Context != null)
			{
				Context.RemoveView(this);
			}
		}

		internal void Registered(IContext context)
		{
			Context = context;
			registeredWithContext = true;
		}

		/// <summary>Walks up the hierarchy to the first ContextView holding a context; on the last try the first context serves.</summary>
		private void RegisterWithContext(bool finalTry)
		{
			for (Transform node = transform; node != null; node = node.parent)
			{
				var contextView = node.GetComponent<ContextView>();
				if (contextView != null && contextView.context != null)
				{
					contextView.context.AddView(this);
					return;
				}
			}
			if (finalTry && strange.extensions.context.impl.Context.firstContext != null)
			{
				strange.extensions.context.impl.Context.firstContext.AddView(this);
			}
		}
	}

	/// <summary>Works for one view: made and injected when the view registers, told through OnRegister and OnRemove.</summary>
	public class Mediator : MonoBehaviour
	{
		public virtual void OnRegister()
		{
		}

		public virtual void OnRemove()
		{
		}
	}
}
