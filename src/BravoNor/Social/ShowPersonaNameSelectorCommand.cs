/*
 * Asks the social service to show the persona name selector. Once a name is set, it dispatches the
 * signal that arrived as the payload of the triggering signal.
 */
using BravoNor.Application;
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class ShowPersonaNameSelectorCommand : HeroesCommand
    {
        [Inject]
        public SocialService SocialService { private get; set; }

        [Inject]
        public Signal PersonaNameValidSignal { private get; set; }

        public override void Execute()
        {
           SocialService.ShowPersonaNameSelector(PersonaNameSet);
        }

        private void PersonaNameSet()
        {
            PersonaNameValidSignal.Dispatch();
        }
    }
}
