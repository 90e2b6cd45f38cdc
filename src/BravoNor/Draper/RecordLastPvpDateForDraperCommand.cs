/*
 * Stamps the current UTC time as the user's last PvP game date and saves it, but only when the
 * injected match type reports PvP.
 */
using BravoNor.Application;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.Draper
{
    public class RecordLastPvpDateForDraperCommand : HeroesCommand
    {
        [Inject]
        public DateTimeFactory DateTimeFactory { private get; set; }
        [Inject]
        public UserService UserService { private get; set; }
        [Inject]
        public MatchType MatchType { private get; set; }

        public override void Execute()
        {
            // Only PvP matches update the last multiplayer date. Other match types leave it
            // unchanged.
            if (MatchType.IsPvp())
            {
                var utcNow = DateTimeFactory.UtcNow();

                UserService.SetDate(NamedDates.LastPvpGamePlayed, utcNow);
                // Save runs only after SetDate, so the saved state includes the new date.
                UserService.Save();
            }
        }
    }
}
