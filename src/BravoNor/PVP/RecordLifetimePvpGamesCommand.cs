using BravoNor.Application;
using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.PVP
{
    /// <summary>
    /// When the injected match type counts as PvP, tags the user with LifetimePvpGames and a value
    /// of 1. Other match types do nothing.
    /// </summary>
    public class RecordLifetimePvpGamesCommand : HeroesCommand
    {
        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public MatchType MatchType { private get; set; }

        public override void Execute()
        {
            if (MatchType.IsPvp())
            {
                UserService.Tag(UserTag.LifetimePvpGames, 1);
            }
        }
    }
}
