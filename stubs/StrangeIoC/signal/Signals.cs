// Stands in for StrangeIoC's signals (strange.extensions.signal.api/impl): typed events with listeners, once-listeners and a hook for the command binder.
using System;
using System.Collections.Generic;
using strange.extensions.signal.api;

namespace strange.extensions.signal.api
{
	public interface IBaseSignal
	{
		/// <summary>The declared types of the arguments the signal carries, in order.</summary>
		List<Type> GetTypes();

		/// <summary>Called on every dispatch with the signal and its arguments (the command binder listens here).</summary>
		void AddBaseListener(Action<IBaseSignal, object[]> callback);

		void RemoveBaseListener(Action<IBaseSignal, object[]> callback);
	}
}

namespace strange.extensions.signal.impl
{
	public abstract class BaseSignal : IBaseSignal
	{
		private Action<IBaseSignal, object[]> baseListener;

		public abstract List<Type> GetTypes();

		public void AddBaseListener(Action<IBaseSignal, object[]> callback)
		{
			baseListener = Signals.AddUnique(baseListener, callback);
		}

		public void RemoveBaseListener(Action<IBaseSignal, object[]> callback)
		{
			baseListener -= callback;
		}

		protected void DispatchToBase(object[] args)
		{
			Action<IBaseSignal, object[]> listeners = baseListener;
			if (listeners != null)
			{
				listeners(this, args);
			}
		}
	}

	internal static class Signals
	{
		internal static T AddUnique<T>(T listeners, T callback) where T : class
		{
			var current = listeners as Delegate;
			if (current != null && Array.IndexOf(current.GetInvocationList(), callback as Delegate) >= 0)
			{
				return listeners;
			}
			return Delegate.Combine(current, callback as Delegate) as T;
		}

		/// <summary>Listeners first, then once-listeners (dropped before they run).</summary>
		internal static void Fire<T>(ref T listener, ref T once, Action<T> invoke) where T : class
		{
			T current = listener;
			T onceCurrent = once;
			// Once-listeners are dropped before any listener runs, so one added by a listener
			// during this dispatch waits for the next dispatch. StrangeIoC clears them only after
			// they have run, so there such a listener would run in the same dispatch.
			once = null;
			if (current != null)
			{
				invoke(current);
			}
			if (onceCurrent != null)
			{
				invoke(onceCurrent);
			}
		}
	}

	public class Signal : BaseSignal
	{
		private Action listener;
		private Action onceListener;

		public void AddListener(Action callback)
		{
			listener = Signals.AddUnique(listener, callback);
		}

		public void AddOnce(Action callback)
		{
			onceListener = Signals.AddUnique(onceListener, callback);
		}

		public void RemoveListener(Action callback)
		{
			listener -= callback;
			onceListener -= callback;
		}

		public void RemoveAllListeners()
		{
			listener = null;
			onceListener = null;
		}

		public override List<Type> GetTypes()
		{
			return new List<Type>();
		}

		public void Dispatch()
		{
			Signals.Fire(ref listener, ref onceListener, l => l());
			DispatchToBase(new object[0]);
		}
	}

	public class Signal<T> : BaseSignal
	{
		private Action<T> listener;
		private Action<T> onceListener;

		public void AddListener(Action<T> callback)
		{
			listener = Signals.AddUnique(listener, callback);
		}

		public void AddOnce(Action<T> callback)
		{
			onceListener = Signals.AddUnique(onceListener, callback);
		}

		public void RemoveListener(Action<T> callback)
		{
			listener -= callback;
			onceListener -= callback;
		}

		public void RemoveAllListeners()
		{
			listener = null;
			onceListener = null;
		}

		public override List<Type> GetTypes()
		{
			return new List<Type> { typeof(T) };
		}

		public void Dispatch(T type1)
		{
			Signals.Fire(ref listener, ref onceListener, l => l(type1));
			DispatchToBase(new object[] { type1 });
		}
	}

	public class Signal<T, U> : BaseSignal
	{
		private Action<T, U> listener;
		private Action<T, U> onceListener;

		public void AddListener(Action<T, U> callback)
		{
			listener = Signals.AddUnique(listener, callback);
		}

		public void AddOnce(Action<T, U> callback)
		{
			onceListener = Signals.AddUnique(onceListener, callback);
		}

		public void RemoveListener(Action<T, U> callback)
		{
			listener -= callback;
			onceListener -= callback;
		}

		public void RemoveAllListeners()
		{
			listener = null;
			onceListener = null;
		}

		public override List<Type> GetTypes()
		{
			return new List<Type> { typeof(T), typeof(U) };
		}

		public void Dispatch(T type1, U type2)
		{
			Signals.Fire(ref listener, ref onceListener, l => l(type1, type2));
			DispatchToBase(new object[] { type1, type2 });
		}
	}

	public class Signal<T, U, V> : BaseSignal
	{
		private Action<T, U, V> listener;
		private Action<T, U, V> onceListener;

		public void AddListener(Action<T, U, V> callback)
		{
			listener = Signals.AddUnique(listener, callback);
		}

		public void AddOnce(Action<T, U, V> callback)
		{
			onceListener = Signals.AddUnique(onceListener, callback);
		}

		public void RemoveListener(Action<T, U, V> callback)
		{
			listener -= callback;
			onceListener -= callback;
		}

		public void RemoveAllListeners()
		{
			listener = null;
			onceListener = null;
		}

		public override List<Type> GetTypes()
		{
			return new List<Type> { typeof(T), typeof(U), typeof(V) };
		}

		public void Dispatch(T type1, U type2, V type3)
		{
			Signals.Fire(ref listener, ref onceListener, l => l(type1, type2, type3));
			DispatchToBase(new object[] { type1, type2, type3 });
		}
	}

	public class Signal<T, U, V, W> : BaseSignal
	{
		private Action<T, U, V, W> listener;
		private Action<T, U, V, W> onceListener;

		public void AddListener(Action<T, U, V, W> callback)
		{
			listener = Signals.AddUnique(listener, callback);
		}

		public void AddOnce(Action<T, U, V, W> callback)
		{
			onceListener = Signals.AddUnique(onceListener, callback);
		}

		public void RemoveListener(Action<T, U, V, W> callback)
		{
			listener -= callback;
			onceListener -= callback;
		}

		public void RemoveAllListeners()
		{
			listener = null;
			onceListener = null;
		}

		public override List<Type> GetTypes()
		{
			return new List<Type> { typeof(T), typeof(U), typeof(V), typeof(W) };
		}

		public void Dispatch(T type1, U type2, V type3, W type4)
		{
			Signals.Fire(ref listener, ref onceListener, l => l(type1, type2, type3, type4));
			DispatchToBase(new object[] { type1, type2, type3, type4 });
		}
	}
}
