using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
    /// <summary>
    /// Turns a card into the number the sound engine's "last card type" parameters take:
    /// 0 not a card, 1 fighter, 2 trick, 3 environment.
    /// </summary>
    public class AudioUtils
    {
        public const int NotACard = 0;
        public const int Fighter = 1;
        public const int Trick = 2;
        public const int EnvironmentCard = 3;

        [Inject]
        public EntityModel EntityModel { private get; set; }

        public int GetAudioCardType(int entityId)
        {
            if (!EntityModel.EntityExists(entityId) || EntityModel.GetComponentByEntityId<Card>(entityId) == null)
            {
                return NotACard;
            }
            if (EntityModel.GetComponentByEntityId<Environment>(entityId) != null)
            {
                return EnvironmentCard;
            }
            return EntityModel.GetComponentByEntityId<Attack>(entityId) != null ? Fighter : Trick;
        }
    }
}
