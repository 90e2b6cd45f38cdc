/*
 * Command that registers sound events for the buttons, scrollers and progress bars under the
 * injected screen by handing that screen to the injected AutoGUISoundEventGenerator.
 */
using BravoNor.Application;

namespace BravoNor.Common
{
    public class RegisterGUIWithSoundGeneratorCommand : HeroesCommand
    {
        [Inject]
        public AutoGUISoundEventGenerator AutoGUISoundEventGenerator { private get; set; }

        [Inject]
        public ScreenRequest ScreenRequest { private get; set; }

        public override void Execute()
        {
            AutoGUISoundEventGenerator.AddHandlersForScreen(ScreenRequest);
        }
    }
}
