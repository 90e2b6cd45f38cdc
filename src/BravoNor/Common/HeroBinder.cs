/*
 * Registers hero data services with the injector as cross-context singletons, so every context
 * shares one instance of each. Abstract types are mapped to JSON-backed or inventory-backed
 * implementations.
 */
using BravoNor.Game;
using BravoNor.HeroSelect;
using BravoNor.Core.Services;

namespace BravoNor.Common
{
  public class HeroBinder : Application.MvcsContextBinder
  {
    public HeroBinder()
    {
    }

    public static HeroBinder GetInstance()
    {
      // Creates a new binder on each call; nothing is cached.
      return new HeroBinder();
    }

    public override void BindInjections(strange.extensions.injector.api.IInjectionBinder binder)
    {
      binder.Bind<UnlockedHeroesSelector>().To<InventoryBasedUnlockedHeroesSelector>().ToSingleton().CrossContext();
      binder.Bind<HeroDataService>().To<JsonHeroDataService>().ToSingleton().CrossContext();
      binder.Bind<JsonHeroConfigDataService>().ToSingleton().CrossContext();
      binder.Bind<JsonHeroListDataService>().ToSingleton().CrossContext();
    }
  }
}
