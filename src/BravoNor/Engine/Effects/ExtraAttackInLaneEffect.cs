using BravoNor.Engine.Components;

namespace BravoNor.Engine.Effects
{
    /**
     *  \ingroup effects
     */
    public class ExtraAttackInLaneEffect : AttackInLaneEffect
    {
    }
}
