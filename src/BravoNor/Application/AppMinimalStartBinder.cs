/*
 * Builds the minimal start sequence on a given binding. The order is: resource loader
 * interpreters; a fake identity, main-thread router, localized strings copy and Gats setup; then
 * asset download or manifest and card data loading; and last, localized string initialization.
 */
using strange.extensions.command.api;
using BravoNor.Common;
using BravoNor.ContentDelivery;
using BravoNor.Game;
using BravoNor.Utilities;

namespace BravoNor.Application
{
  public static class AppMinimalStartBinder
  {
    public static void BindStartSequence(ICommandBinding startBinding)
    {
      AppStartBinder.BindResourceLoaderInitCommands(startBinding);

      startBinding.To<SetFakeIdentityCommand>() // Required by crash logger (among other things)
                  .To<InitializeMainThreadActionRouterCommand>()     // Required by assetBundleManager
                  .To<CopyLocalizedStringsCommand>()                 // Text Table
                  .To<CopyGatsDefaultLocalFileCommand>()             // Gats
                  .To<InitializeGatsCommand>();                      // Gats

      AppStartBinder.BindGameRequiredAssetPreparationCommands(startBinding);

      startBinding.To<InitializeLocalizedStringsCommand>();
    }
  }
}
