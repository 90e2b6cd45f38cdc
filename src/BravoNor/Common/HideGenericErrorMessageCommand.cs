/*
 * Dismisses the generic error dialog by popping the top screen, then runs the parameters'
 * dismissal callback if one is set.
 */
using strange.extensions.command.impl;
using BravoNor.Application;

namespace BravoNor.Common
{
  public class HideGenericErrorMessageCommand : HeroesCommand
  {
    [Inject] public GenericErrorMessageBoxParameters Parameters {private get; set;}
    [Inject] public ScreenLoader ScreenLoader {private get; set;}

    public HideGenericErrorMessageCommand()
    {
    }

    public override void Execute()
    {
      // Popping first means the callback runs after the dialog is off the screen stack.
      ScreenLoader.PopScreen();

      if(Parameters.OnDialogDismissed != null)
      {
        Parameters.OnDialogDismissed();
      }
    }
  }
}
