/// <summary>
/// The Animator parameters the views set, by name.
/// </summary>
public static class AnimatorParameters
{
    /// <summary>
    /// The string is turned into an AnimationParameter by the implicit operator, which hashes it
    /// with Animator.StringToHash. Each field is therefore hashed once, when this class is first
    /// used. The string, not the field name, is what the Animator matches, so renaming a field
    /// leaves Id unchanged but changing the string changes it.
    /// </summary>
    public static readonly AnimationParameter AbilityOneTrigger = "AbilityOneTrigger";
    public static readonly AnimationParameter AbilityTwoTrigger = "AbilityTwoTrigger";
    public static readonly AnimationParameter AttackBuffTrigger = "AttackBuffTrigger";
    public static readonly AnimationParameter AttackDebuffTrigger = "AttackDebuffTrigger";
    /// <summary>
    /// Fields are kept in ordinal order by name, and each string is the same as its field name.
    /// </summary>
    public static readonly AnimationParameter AttackDown = "AttackDown";
    public static readonly AnimationParameter AttackTrigger = "AttackTrigger";
    public static readonly AnimationParameter BlockDown = "BlockDown";
    public static readonly AnimationParameter BlockTrigger = "BlockTrigger";
    public static readonly AnimationParameter CardRevealTrigger = "CardRevealTrigger";
    public static readonly AnimationParameter CardsPlayableBool = "CardsPlayableBool";
    public static readonly AnimationParameter CelebrateTrigger = "CelebrateTrigger";
    public static readonly AnimationParameter DamagedMassiveTrigger = "DamagedMassiveTrigger";
    public static readonly AnimationParameter DamagedTrigger = "DamagedTrigger";
    public static readonly AnimationParameter DieTrigger = "DieTrigger";
    public static readonly AnimationParameter EnterTrigger = "EnterTrigger";
    public static readonly AnimationParameter ExitTrigger = "ExitTrigger";
    public static readonly AnimationParameter FacedownTrigger = "FacedownTrigger";
    public static readonly AnimationParameter HeadNodTrigger = "HeadNodTrigger";
    public static readonly AnimationParameter HealedTrigger = "HealedTrigger";
    public static readonly AnimationParameter HealthBuffTrigger = "HealthBuffTrigger";
    public static readonly AnimationParameter HealthDebuffTrigger = "HealthDebuffTrigger";
    public static readonly AnimationParameter HiddenTrigger = "HiddenTrigger";
    public static readonly AnimationParameter Idle2Trigger = "Idle2Trigger";
    public static readonly AnimationParameter IdleQuirkyTrigger = "IdleQuirkyTrigger";
    /// <summary>
    /// These readonly fields stop the reference being replaced, but Name still has a public setter.
    /// Setting Name on one of these shared instances changes Name and Id for every view that reads
    /// the field.
    /// </summary>
    public static readonly AnimationParameter IdleSpeed = "IdleSpeed";
    public static readonly AnimationParameter IdleTrigger = "IdleTrigger";
    public static readonly AnimationParameter IdleType = "IdleType";
    public static readonly AnimationParameter InHandTrigger = "InHandTrigger";
    public static readonly AnimationParameter InputActiveBool = "InputActiveBool";
    public static readonly AnimationParameter InspectTrigger = "InspectTrigger";
    public static readonly AnimationParameter IsActiveBool = "IsActiveBool";
    public static readonly AnimationParameter IsCompleteBool = "IsCompleteBool";
    public static readonly AnimationParameter IsHoveredBool = "IsHoveredBool";
    public static readonly AnimationParameter IsLocal = "IsLocal";
    public static readonly AnimationParameter IsVisible = "IsVisible";
    public static readonly AnimationParameter LockedTrigger = "LockedTrigger";
    public static readonly AnimationParameter LoopCount = "LoopCount";
    public static readonly AnimationParameter LoseTrigger = "LoseTrigger";
    public static readonly AnimationParameter NextTrigger = "NextTrigger";
    public static readonly AnimationParameter OpenTrigger = "OpenTrigger";
    public static readonly AnimationParameter PrimaryPowerTrigger = "PrimaryPowerTrigger";
    public static readonly AnimationParameter RevealTrigger = "RevealTrigger";
    public static readonly AnimationParameter SecondaryPowerTrigger = "SecondaryPowerTrigger";
    public static readonly AnimationParameter TriggeringOnDeathBool = "TriggeringOnDeathBool";
    public static readonly AnimationParameter TurnIntoLaneTrigger = "TurnIntoLaneTrigger";
    public static readonly AnimationParameter UnlockedTrigger = "UnlockedTrigger";
    public static readonly AnimationParameter WhoaTrigger = "WhoaTrigger";
    /// <summary>
    /// A name with no matching parameter in a view's Animator controller still hashes to an Id
    /// here. Nothing in this class checks a name against an Animator.
    /// </summary>
    public static readonly AnimationParameter WinTrigger = "WinTrigger";
}
