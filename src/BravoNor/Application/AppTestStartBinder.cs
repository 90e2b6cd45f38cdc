/*
 * Defines the test scene start sequence and two commands it uses. One command sets a placeholder
 * identity; the other marks the match as a test match and then shows the game. BindStartSequence
 * appends logging, identity, main-thread router, strings and Gats setup and a fake inventory. It
 * then adds the resource loader interpreters and asset preparation, and finally reads the test
 * game config and shows the game screen.
 */
using UnityEngine;
using strange.extensions.command.api;
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Inventory;

namespace BravoNor.Application
{
  public class SetFakeIdentityCommand : HeroesCommand
  {
    [Inject]
    public IdentityProvider IdentityProvider
    {
      private get;
      set;
    }

    public override void Execute()
    {
      // The same fixed string is passed for both SetIdentity arguments.
      IdentityProvider.SetIdentity("TestSceneNotRealIdentity",
                                   "TestSceneNotRealIdentity");
    }
  }

  public static class AppTestStartBinder
  {
    public static void BindStartSequence(ICommandBinding startBinding)
    {
      // Unlike the full and minimal sequences, this one does not copy the Gats default file, and
      // it waits for Gats within the same binding that initializes it.
      startBinding.To<SubscribeDefaultListenerToLoggingEventsCommand>()
                  .To<SubscribeHistoryListenerToLoggingEventsCommand>()
                  .To<SetFakeIdentityCommand>()
                  .To<InitializeMainThreadActionRouterCommand>()               // Required by assetBundleManager
                  .To<CopyLocalizedStringsCommand>()                        // Required by Initialize Localized Strings   
                  .To<InitializeGatsCommand>()                              // Required For UIControlApplyExtensions
                  .To<WaitForGatsCommand>()
                  .To<InitializeFakePlayerInventoryCommand>()                   // Required For Fake Account
                  .To<LoadDefaultInlineTextTagMappingCommand>();                // Default localizedString tags

      // Here the resource loader interpreters come after the identity, strings and inventory
      // commands, whereas the minimal sequence adds them first.
      AppStartBinder.BindResourceLoaderInitCommands(startBinding);
      AppStartBinder.BindGameRequiredAssetPreparationCommands(startBinding);

      // TestScene App start sequence
      startBinding.To<ReadTestGameConfigCommand>()
                  .To<ShowGameTestScreenCommand>();
    }
  }

  public class ShowGameTestScreenCommand : HeroesCommand
  {
    [Inject]
    public ShowGameSignal ShowGameSignal
    {
      private get;
      set;
    }

    [Inject]
    public MatchType MatchType
    {
      private get;
      set;
    }

    public override void Execute()
    {
      // The match type is set before the signal is dispatched, so listeners handling
      // ShowGameSignal already see it as a test match.
      MatchType.SetToTestMatch();
      ShowGameSignal.Dispatch();
    }
  }

}
