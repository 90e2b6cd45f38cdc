/*
 * Closed set of target icon states, each pairing an Animator parameter with a flag saying whether
 * it is a bool or a trigger. Only Hidden is a bool; Kill, Damage, EnemyTarget and AllyTarget are
 * triggers. The constructor is private, so these five instances are the only states and can be
 * compared by reference.
 */
namespace BravoNor.Game
{    
    public class TargetState
    {
        private static readonly AnimationParameter KillTrigger = new AnimationParameter
        {
            Name = "KillTrigger"
        };

        private static readonly AnimationParameter EnemyTargetTrigger = new AnimationParameter
        {
            Name = "EnemyTargetTrigger"
        };

        private static readonly AnimationParameter AllyTargetTrigger = new AnimationParameter
        {
            Name = "AllyTargetTrigger"
        };

        /// <summary>
        /// Built from a string through an implicit conversion rather than an object initializer
        /// like the others.
        /// </summary>
        private static readonly AnimationParameter IsHiddenBool = "IsHidden";

        public static readonly TargetState Hidden = new TargetState(IsHiddenBool, true);
        
        public static readonly TargetState Kill = new TargetState(KillTrigger, false);

        /// <summary>
        /// Damage reuses the shared DamagedTrigger from AnimatorParameters instead of a parameter
        /// local to this class.
        /// </summary>
        public static readonly TargetState Damage = new TargetState(AnimatorParameters.DamagedTrigger, false);

        public static readonly TargetState EnemyTarget = new TargetState(EnemyTargetTrigger, false);

        public static readonly TargetState AllyTarget = new TargetState(AllyTargetTrigger, false);

        private readonly AnimationParameter Parameter;

        private readonly bool IsBooleanParameter;

        /// <summary>
        /// isBooleanParameter defaults to false, but every state here passes it explicitly.
        /// </summary>
        private TargetState(AnimationParameter parameter, bool isBooleanParameter = false)
        {
            this.Parameter = parameter;
            this.IsBooleanParameter = isBooleanParameter;
        }
        
        public AnimationParameter ToAnimationParameter()
        {
            return this.Parameter;
        }

        public bool IsForBoolean()
        {
            return IsBooleanParameter;
        }
    }
}
