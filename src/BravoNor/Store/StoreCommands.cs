/*
 * Two commands record store tutorial progress on the user. One tags only the landing-screen
 * tutorial as shown; the other tags both the landing-screen tutorial and the full store tutorial.
 * Each calls Save after tagging.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Store
{
    public class MarkLandingScreenStoreTutorialSeenCommand : HeroesCommand
    {
        [Inject] public UserService UserService { private get; set; }

        public override void Execute()
        {
            UserService.Tag(UserTag.StoreLandingScreenTutorialShown);
            UserService.Save();
        }
    }

    public class MarkStoreTutorialSeenCommand : HeroesCommand
    {
        [Inject] public UserService UserService { private get; set; }

        public override void Execute()
        {
            UserService.Tag(UserTag.StoreLandingScreenTutorialShown);
            UserService.Tag(UserTag.StoreTutorialShown);
            UserService.Save();
        }
    }
}
