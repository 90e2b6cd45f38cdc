/// <summary>
/// The Animator states the views listen for, by name.
/// </summary>
public static class AnimatorStates
{
    /// <summary>
    /// Each name becomes an AnimationParameter through its conversion from string, once when the
    /// class is first used. The text must match the Animator state exactly, since the lookup is by
    /// name.
    /// </summary>
    public static readonly AnimationParameter AbilityOneState = "AbilityOne";
    public static readonly AnimationParameter AbilityTwoState = "AbilityTwo";
    public static readonly AnimationParameter AttackBuffState = "AttackBuff";
    public static readonly AnimationParameter AttackDebuffState = "AttackDebuff";
    public static readonly AnimationParameter AttackDownState = "AttackDown";
    public static readonly AnimationParameter AttackUpState = "AttackUp";
    /// <summary>
    /// BlockIdleDown and BlockIdleUp have no State suffix in the field name, but like the rest,
    /// their text is the state name itself.
    /// </summary>
    public static readonly AnimationParameter BlockIdleDown = "BlockIdleDown";
    public static readonly AnimationParameter BlockIdleUp = "BlockIdleUp";
    public static readonly AnimationParameter CardRevealState = "CardReveal";
    public static readonly AnimationParameter DieState = "Die";
    public static readonly AnimationParameter DoneState = "Done";
    public static readonly AnimationParameter EnterLocalState = "EnterLocal";
    public static readonly AnimationParameter EnterOpponentState = "EnterOpponent";
    public static readonly AnimationParameter EnterState = "Enter";
    public static readonly AnimationParameter ExitState = "Exit";
    public static readonly AnimationParameter HealthBuffState = "HealthBuff";
    public static readonly AnimationParameter HealthDebuffState = "HealthDebuff";
    public static readonly AnimationParameter HiddenState = "Hidden";
    public static readonly AnimationParameter IdleState = "Idle";
    public static readonly AnimationParameter IntroState = "Intro";
    public static readonly AnimationParameter PackRewardIdleState = "PackRewardIdle";
}
