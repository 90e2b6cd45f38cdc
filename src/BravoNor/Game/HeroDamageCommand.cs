/*
 * HeroDamageCommand passes a damaged hero's remaining health to the sound manager, flagged by
 * whether the damaged player is the local one. HeroDamageDatabagFactory fills the
 * HeroDamageDatabag type that the command reads.
 */
using BravoNor.Application;

namespace BravoNor.Game
{
    public class HeroDamageCommand : HeroesCommand
    {
        [Inject]
        public HeroDamageDatabag DamageDataBag { private get; set; }

        [Inject]
        public SoundManagerInterface SoundManager { private get; set; }

        [Inject]
        public BravoNor.Core.Utilities.GameModel Model { private get; set; }

        public override void Execute()
        {
            int health = DamageDataBag.HealthRemaining;
            bool isLocalPlayer = Model.IsLocalPlayer(DamageDataBag.PlayerId);
            SoundManager.SetHeroHealth(isLocalPlayer, health);
        }
    }

    public class HeroDamageDatabagFactory
    {
        /// <summary>
        /// One static instance is reused. Each Create call overwrites its three fields and returns
        /// the same object, so an earlier result changes along with it.
        /// </summary>
        private static HeroDamageDatabag Instance = new HeroDamageDatabag()
        {
            PlayerId = 0,
            DamageAmount = 0,
            HealthRemaining = 0,
        };

        public HeroDamageDatabag Create(int playerId, int damageAmount, int healthRemaining)
        {
            Instance.PlayerId = playerId;
            Instance.DamageAmount = damageAmount;
            Instance.HealthRemaining = healthRemaining;
            return Instance;
        }
    }
}
