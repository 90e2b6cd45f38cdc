/*
 * Abilities that can be granted; None is zero and each later name takes the next integer, so
 * inserting a name renumbers every name after it.
 */
namespace BravoNor.Engine.Components
{
    public enum GrantableAbilityType
    {
        None
      , Unhurtable
      , Deadly
      , Frenzy
      , Truestrike
      , Strikethrough
      , Afterlife
      , MinHealth
      , NoExtraAttacks
      , GravestoneSpy
      , Teamup
      , Aquatic
      , CanPlayFighterInSurprisePhase
      , Mustache
      , AttackOverride
    }
}
