using UnityEngine;

namespace IxlaRia
{
	/// <summary>
	/// This class holds all the top level signals dispatches signals or get instances of singleton classes.
	/// It allows Unity classes access to the context.
	/// </summary>
	/// <seealso cref="strange.extensions.context.impl.CrossContext" />
	public class IxlaRiaInterfaceContext : IxlaRiaContext
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="IxlaRiaInterfaceContext"/> class.
		/// </summary>
		/// <param name="view">The view.</param>
		public IxlaRiaInterfaceContext (MonoBehaviour view) : base(view) 
		{

		}

		public strange.extensions.injector.api.ICrossContextInjectionBinder InjectionBinder
		{
			get { return injectionBinder; }
		}
		
		/// <summary>
		/// This, Binds the client command bindings.
		/// This concrete class expects these to be empty.
		/// </summary>
		protected override void BindClientCommandBindings ()
		{
		}

		/// <summary>
		/// This, Binds the client injector bindings.
		/// This concrete class expects these to be empty.
		/// </summary>
		protected override void BindClientInjectorBindings ()
		{
		}

		/// <summary>
		/// This, Binds the client mediator bindings.
		/// This concrete class expects these to be empty.
		/// </summary>
		protected override void BindClientMediatorBindings ()
		{
		}


		/// <summary>
		/// Dispatches the signal of type T.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		public void DispatchSignal<T>() where T: strange.extensions.signal.impl.Signal
		{
			// Only a non-null instance is dispatched. If the injector returns null, the call does
			// nothing and there is no error. The same rule holds in every DispatchSignal overload
			// below.
			var signal = injectionBinder.GetInstance<T>();

			if(signal != null)
			{
				signal.Dispatch();
			}
		}
		
		/// <summary>
		/// Dispatches the signal of type T which takes a parameter of type U.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <typeparam name="U"></typeparam>
		/// <param name="param">The parameter.</param>
		public void DispatchSignalWithValue<T, U>(U param) where T: strange.extensions.signal.impl.Signal<U>
		{
			var signal = injectionBinder.GetInstance<T>();

			if(signal != null)
			{
				signal.Dispatch(param);
			}
		}

		/// <summary>
		/// Dispatches the signal of type T which takes two parameters, of types U and V respectively.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <typeparam name="U"></typeparam>
		/// <typeparam name="V"></typeparam>
		/// <param name="param">The parameter.</param>
		/// <param name="param2">The parameter2.</param>
		public void DispatchSignalWithValues<T, U, V>(U param, V param2) where T: strange.extensions.signal.impl.Signal<U, V>
		{
			var signal = injectionBinder.GetInstance<T>();

			if(signal != null)
			{
				signal.Dispatch(param, param2);
			}
		}

		/// <summary>
		/// Dispatches the signal of type T which takes three parameters, of types U, V and W respectively. 
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <typeparam name="U"></typeparam>
		/// <typeparam name="V"></typeparam>
		/// <typeparam name="W"></typeparam>
		/// <param name="param">The parameter.</param>
		/// <param name="param2">The parameter2.</param>
		/// <param name="param3">The parameter3.</param>
		public void DispatchSignalWithValues<T, U, V, W>(U param, V param2, W param3) where T: strange.extensions.signal.impl.Signal<U, V, W>
		{
			var signal = injectionBinder.GetInstance<T>();

			if(signal != null)
			{
				signal.Dispatch(param, param2, param3);
			}
		}

		/// <summary>
		/// Dispatches the signal of type T which takes four parameters, of types U, V, W and X respectively.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <typeparam name="U"></typeparam>
		/// <typeparam name="V"></typeparam>
		/// <typeparam name="W"></typeparam>
		/// <typeparam name="X"></typeparam>
		/// <param name="param">The parameter.</param>
		/// <param name="param2">The parameter2.</param>
		/// <param name="param3">The parameter3.</param>
		/// <param name="param4">The parameter4.</param>
		public void DispatchSignalWithValues<T, U, V, W, X>(U param, V param2, W param3, X param4) where T: strange.extensions.signal.impl.Signal<U, V, W, X>
		{
			var signal = injectionBinder.GetInstance<T>();

			if(signal != null)
			{
				signal.Dispatch(param, param2, param3, param4);
			}
		}

		/// <summary>
		/// Gets the instance of type T.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public T GetInstance<T>()
		{
			// Types bound with BindTypeToSingleton come back as the same shared instance on every
			// call. This lets Unity classes reach the objects that commands use.
			return injectionBinder.GetInstance<T>();
		}

		/// <summary>
		/// Gets the signal of type T.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public T GetSignal<T>() where T: strange.extensions.signal.impl.Signal
		{
			// Same as GetInstance. The constraint only limits callers to signal types, so the
			// return value can have Dispatch or AddListener called on it directly.
			return injectionBinder.GetInstance<T>();
		}

		/// <summary>
		/// Gets the signal of type T which takes a parameter of type U.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <typeparam name="U"></typeparam>
		/// <returns></returns>
		public T GetSignalWithParam<T, U>() where T: strange.extensions.signal.impl.Signal<U>
		{
			return injectionBinder.GetInstance<T>();
		}

		/// <summary>
		/// Gets the signal of type T which takes two parameters, of types U and V respectively. 
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <typeparam name="U"></typeparam>
		/// <typeparam name="V"></typeparam>
		/// <returns></returns>
		public T GetSignalWithParams<T, U, V>() where T: strange.extensions.signal.impl.Signal<U, V>
		{
			return injectionBinder.GetInstance<T>();
		}

		/// <summary>
		/// Gets the signal of type T which takes three parameter, of types U, V and W respectively.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <typeparam name="U"></typeparam>
		/// <typeparam name="V"></typeparam>
		/// <typeparam name="W"></typeparam>
		/// <returns></returns>
		public T GetSignalWithParams<T, U, V, W>() where T: strange.extensions.signal.impl.Signal<U, V, W>
		{
			return injectionBinder.GetInstance<T>();
		}

		/// <summary>
		/// Gets the signal of type T which takes four parameter, of types U, V, W and X respectively.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <typeparam name="U"></typeparam>
		/// <typeparam name="V"></typeparam>
		/// <typeparam name="W"></typeparam>
		/// <typeparam name="X"></typeparam>
		/// <returns></returns>
		public T GetSignalWithParams<T, U, V, W, X>() where T: strange.extensions.signal.impl.Signal<U, V, W, X>
		{
			return injectionBinder.GetInstance<T>();
		}
	}
}
