/*
 * Adds the card-view and hero-view factories as singletons to the given binder. They are not
 * CrossContext, so each context that calls this gets its own pair.
 */
using BravoNor.Game;

namespace BravoNor.Application
{
	public class CommonContextViewInjectableBindings
	{
		public CommonContextViewInjectableBindings() {}
		
		public static void AddBindings(strange.extensions.injector.api.IInjectionBinder injectionBinder)
		{
			injectionBinder.Bind<CardViewFactory>().ToSingleton();
			injectionBinder.Bind<HeroViewFromGuidFactory>().ToSingleton();
		}
	}
}
