/*
 * A GamePredictor that does nothing. Plays are ignored, and with callbacks neither onSuccess nor
 * onFailure is ever invoked. GetBoundInstance returns default(T) and CreateFacade returns null.
 * BindTo binds GamePredictor as a singleton to this class.
 */
using System;
using BravoNor.Core;
using BravoNor.Engine.Dtos;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using strange.extensions.injector.api;

namespace BravoNor.Multiplayer.Networking
{
    public class NullGamePredictor : GamePredictor
    {
		public static void BindTo(IInjectionBinder binder) {
			BindTo(binder.Bind<GamePredictor>().ToSingleton());
		}

		public static void BindTo(IInjectionBinding binding) {
			binding.To<NullGamePredictor>();
		}

		public void CopyCurrentGameState() { }

		public void ProcessPlay(Play play) { }

		public void ProcessPlay(Play play, Action onSuccess, Action<ServiceFailure> onFailure) { }

		public void ClearHistory() { }

		public T GetBoundInstance<T>() {
		    return default(T);
		}
		public GameFacade CreateFacade()
		{
		    return null;
		}
	}
}
