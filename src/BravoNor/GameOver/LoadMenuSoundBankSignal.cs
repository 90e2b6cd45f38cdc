/*
 * Parameterless signal named for loading the menu sound bank; it carries no data.
 */
namespace BravoNor.GameOver
{
    public class LoadMenuSoundBankSignal : strange.extensions.signal.impl.Signal
    {
    }
}
