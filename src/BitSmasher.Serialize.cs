/*
 * Routes an object given to the protobuf-net type model to the Write overload for its type, using
 * the integer key the model has assigned to that type. Serialize does no encoding itself. It casts
 * value to the type its key stands for and passes it, with the same ProtoWriter, to the Write
 * overload that the compiler picks from that static type. Keys run in blocks: queries, then
 * components, then effects, then engine, data and transfer types, and last enum-like and
 * KeyValuePair value types. The case labels alone fix which type each key means, so giving a key
 * to another type changes the overload that every caller using that key reaches.
 */
using System;
using System.Collections.Generic;
#pragma warning disable CS0108
public sealed partial class BitSmasher : ProtoBuf.Meta.TypeModel
{
  /// <summary>
  /// Takes a key, the value as object (boxed when it is a value type) and the writer that receives
  /// the output. It returns nothing and keeps no state, so its whole effect is whatever the chosen
  /// Write overload does to dest, which is passed on untouched. Because it is a protected override
  /// of the TypeModel member, code outside the model's type hierarchy cannot call it directly.
  /// Example: key 80 with a Health instance casts value to Health and calls Write(Health, dest).
  /// Key 80 with any unrelated object calls the same overload with null.
  /// </summary>
  protected override void Serialize(int key, object value, global::ProtoBuf.ProtoWriter dest) {
// Dispatch depends only on key, never on the runtime type of value. There is no default branch, so
// a key outside 0 through 455 leaves the switch without writing anything to dest and without
// throwing. The order of the case labels has no effect on which case runs; only the literal in
// each label counts.
switch (key) {
  // Keys 0 through 58 cover the Queries namespace. These cases use as, which yields null when
  // value is neither the named type nor derived from it. So key 0 with a SelfQuery instance passes
  // null to the CompositeQuery overload instead of failing here. An instance of a subclass passes
  // the as check and reaches the overload for whichever type its key names.
  case 0: Write(value as global::BravoNor.Engine.Queries.CompositeQuery, dest); break;
  case 1: Write(value as global::BravoNor.Engine.Queries.OnTerrainQuery, dest); break;
  case 2: Write(value as global::BravoNor.Engine.Queries.NotQuery, dest); break;
  case 3: Write(value as global::BravoNor.Engine.Queries.EffectSourceQuery, dest); break;
  case 4: Write(value as global::BravoNor.Engine.Queries.EffectEntityOwnerWillTriggerEffectsQuery, dest); break;
  case 5: Write(value as global::BravoNor.Engine.Queries.LaneWithoutFighterForPlayerQuery, dest); break;
  case 6: Write(value as global::BravoNor.Engine.Queries.OpponentQuery, dest); break;
  case 7: Write(value as global::BravoNor.Engine.Queries.SelfQuery, dest); break;
  case 8: Write(value as global::BravoNor.Engine.Queries.EffectEntityOwnerIsAliveQuery, dest); break;
  case 9: Write(value as global::BravoNor.Engine.Queries.HasComponentQuery, dest); break;
  case 10: Write(value as global::BravoNor.Engine.Queries.InLaneQuery, dest); break;
  case 11: Write(value as global::BravoNor.Engine.Queries.NullQuery, dest); break;
  case 12: Write(value as global::BravoNor.Engine.Queries.TargetQuery, dest); break;
  case 13: Write(value as global::BravoNor.Engine.Queries.ZeroHealthQuery, dest); break;
  case 14: Write(value as global::BravoNor.Engine.Queries.LaneOfIndexQuery, dest); break;
  case 15: Write(value as global::BravoNor.Engine.Queries.LacksComponentQuery, dest); break;
  case 16: Write(value as global::BravoNor.Engine.Queries.WillTriggerEffectsQuery, dest); break;
  case 17: Write(value as global::BravoNor.Engine.Queries.FighterQuery, dest); break;
  case 18: Write(value as global::BravoNor.Engine.Queries.IsTargetableInFieldOfPlayQuery, dest); break;
  case 19: Write(value as global::BravoNor.Engine.Queries.OpenLaneQuery, dest); break;
  case 20: Write(value as global::BravoNor.Engine.Queries.SubtypeQuery, dest); break;
  case 21: Write(value as global::BravoNor.Engine.Queries.CustomTagQuery, dest); break;
  case 22: Write(value as global::BravoNor.Engine.Queries.SameLaneQuery, dest); break;
  case 23: Write(value as global::BravoNor.Engine.Queries.InSameLaneQuery, dest); break;
  case 24: Write(value as global::BravoNor.Engine.Queries.SameLaneAsTargetQuery, dest); break;
  case 25: Write(value as global::BravoNor.Engine.Queries.InAdjacentLaneQuery, dest); break;
  case 26: Write(value as global::BravoNor.Engine.Queries.InFrontSameLaneQuery, dest); break;
  case 27: Write(value as global::BravoNor.Engine.Queries.BehindSameLaneQuery, dest); break;
  case 28: Write(value as global::BravoNor.Engine.Queries.InUnopposedLaneQuery, dest); break;
  // SourceQuery (29) and EffectSourceQuery (3) are separate types with separate keys. The switch
  // never falls back from one to the other, so each value needs the key that names exactly its own
  // type or a base of it.
  case 29: Write(value as global::BravoNor.Engine.Queries.SourceQuery, dest); break;
  case 30: Write(value as global::BravoNor.Engine.Queries.AttackComparisonQuery, dest); break;
  case 31: Write(value as global::BravoNor.Engine.Queries.HealthComparisonQuery, dest); break;
  case 32: Write(value as global::BravoNor.Engine.Queries.SunCounterComparisonQuery, dest); break;
  case 33: Write(value as global::BravoNor.Engine.Queries.IsAliveQuery, dest); break;
  case 34: Write(value as global::BravoNor.Engine.Queries.InHandQuery, dest); break;
  case 35: Write(value as global::BravoNor.Engine.Queries.AdjacentLaneQuery, dest); break;
  case 36: Write(value as global::BravoNor.Engine.Queries.TrickQuery, dest); break;
  case 37: Write(value as global::BravoNor.Engine.Queries.InLaneSameAsLaneQuery, dest); break;
  case 38: Write(value as global::BravoNor.Engine.Queries.InLaneAdjacentToLaneQuery, dest); break;
  case 39: Write(value as global::BravoNor.Engine.Queries.DamageTakenComparisonQuery, dest); break;
  case 40: Write(value as global::BravoNor.Engine.Queries.PlayerWithEmptyDeckQuery, dest); break;
  case 41: Write(value as global::BravoNor.Engine.Queries.IsActiveQuery, dest); break;
  case 42: Write(value as global::BravoNor.Engine.Queries.WillTriggerOnDeathEffectsQuery, dest); break;
  case 43: Write(value as global::BravoNor.Engine.Queries.ModifiedAttackQuery, dest); break;
  case 44: Write(value as global::BravoNor.Engine.Queries.ModifiedHealthQuery, dest); break;
  case 45: Write(value as global::BravoNor.Engine.Queries.CardGuidQuery, dest); break;
  case 46: Write(value as global::BravoNor.Engine.Queries.HasNamedAbilityQuery, dest); break;
  case 47: Write(value as global::BravoNor.Engine.Queries.CardsInHandQuery, dest); break;
  case 48: Write(value as global::BravoNor.Engine.Queries.LaneWithTeamupQuery, dest); break;
  case 49: Write(value as global::BravoNor.Engine.Queries.SunCostComparisonQuery, dest); break;
  case 50: Write(value as global::BravoNor.Engine.Queries.KilledByQuery, dest); break;
  case 51: Write(value as global::BravoNor.Engine.Queries.TargetableInPlayFighterQuery, dest); break;
  case 52: Write(value as global::BravoNor.Engine.Queries.SubsetQuery, dest); break;
  case 53: Write(value as global::BravoNor.Engine.Queries.AlwaysMatchesQuery, dest); break;
  case 54: Write(value as global::BravoNor.Engine.Queries.SunCostPlusNComparisonQuery, dest); break;
  case 55: Write(value as global::BravoNor.Engine.Queries.TurnCountQuery, dest); break;
  case 56: Write(value as global::BravoNor.Engine.Queries.DrawnCardQuery, dest); break;
  // CompositeAllQuery and CompositeAnyQuery have keys 57 and 58, apart from CompositeQuery at key
  // 0. The key alone decides the overload: if either derives from CompositeQuery, an instance sent
  // with key 0 reaches the CompositeQuery overload, not its own.
  case 57: Write(value as global::BravoNor.Engine.Queries.CompositeAllQuery, dest); break;
  case 58: Write(value as global::BravoNor.Engine.Queries.CompositeAnyQuery, dest); break;
  // Keys 59 through 242 all lie in the Components namespace, the largest block in the switch. The
  // as casts behave as in the query block: a value that is not the named type turns into null
  // before it reaches the overload.
  case 59: Write(value as global::BravoNor.Engine.Components.MarkerComponent, dest); break;
  case 60: Write(value as global::BravoNor.Engine.Components.Condition, dest); break;
  case 61: Write(value as global::BravoNor.Engine.Components.Lane, dest); break;
  case 62: Write(value as global::BravoNor.Engine.Components.Terrain, dest); break;
  case 63: Write(value as global::BravoNor.Engine.Components.DamageEffectDescriptor, dest); break;
  case 64: Write(value as global::BravoNor.Engine.Components.ActiveTargets, dest); break;
  case 65: Write(value as global::BravoNor.Engine.Components.Attack, dest); break;
  case 66: Write(value as global::BravoNor.Engine.Components.EffectDescriptor, dest); break;
  case 67: Write(value as global::BravoNor.Engine.Components.Card, dest); break;
  // Types sharing a stem keep separate keys. Deck (68), DeckAssociation (69) and DeckElement (192)
  // are an example, and so are DiscardPile (70), DiscardPileAssociation (71) and
  // DiscardPileElement (72), and Hand (77), HandAssociation (78) and HandElement (79).
  // OneTimeEffectZone has only the zone and element keys, 83 and 84.
  case 68: Write(value as global::BravoNor.Engine.Components.Deck, dest); break;
  case 69: Write(value as global::BravoNor.Engine.Components.DeckAssociation, dest); break;
  case 70: Write(value as global::BravoNor.Engine.Components.DiscardPile, dest); break;
  case 71: Write(value as global::BravoNor.Engine.Components.DiscardPileAssociation, dest); break;
  case 72: Write(value as global::BravoNor.Engine.Components.DiscardPileElement, dest); break;
  case 73: Write(value as global::BravoNor.Engine.Components.DrawConfig, dest); break;
  case 74: Write(value as global::BravoNor.Engine.Components.EntityAssociation, dest); break;
  case 75: Write(value as global::BravoNor.Engine.Components.EffectEntity, dest); break;
  case 76: Write(value as global::BravoNor.Engine.Components.EntityFilter, dest); break;
  case 77: Write(value as global::BravoNor.Engine.Components.Hand, dest); break;
  case 78: Write(value as global::BravoNor.Engine.Components.HandAssociation, dest); break;
  case 79: Write(value as global::BravoNor.Engine.Components.HandElement, dest); break;
  case 80: Write(value as global::BravoNor.Engine.Components.Health, dest); break;
  case 81: Write(value as global::BravoNor.Engine.Components.Hero, dest); break;
  case 82: Write(value as global::BravoNor.Engine.Components.LaneElement, dest); break;
  case 83: Write(value as global::BravoNor.Engine.Components.OneTimeEffectZone, dest); break;
  case 84: Write(value as global::BravoNor.Engine.Components.OneTimeEffectZoneElement, dest); break;
  case 85: Write(value as global::BravoNor.Engine.Components.OrderedCardPool, dest); break;
  case 86: Write(value as global::BravoNor.Engine.Components.Owner, dest); break;
  case 87: Write(value as global::BravoNor.Engine.Components.SunCoins, dest); break;
  case 88: Write(value as global::BravoNor.Engine.Components.SunCost, dest); break;
  case 89: Write(value as global::BravoNor.Engine.Components.SunCounter, dest); break;
  case 90: Write(value as global::BravoNor.Engine.Components.SuperBlocker, dest); break;
  case 91: Write(value as global::BravoNor.Engine.Components.SuperpowerPool, dest); break;
  case 92: Write(value as global::BravoNor.Engine.Components.SuperpowerPoolAssociation, dest); break;
  case 93: Write(value as global::BravoNor.Engine.Components.Targets, dest); break;
  case 94: Write(value as global::BravoNor.Engine.Components.TurnCounter, dest); break;
  // EffectEntitiesDescriptor (95), EffectEntityGrouping (100), EffectEntities (121) and
  // EffectEntity (75) are four distinct keys. Sending an instance of one with another's key hands
  // null to the wrong overload, unless one of these types derives from the other.
  case 95: Write(value as global::BravoNor.Engine.Components.EffectEntitiesDescriptor, dest); break;
  case 96: Write(value as global::BravoNor.Engine.Components.ScriptedPlay, dest); break;
  case 97: Write(value as global::BravoNor.Engine.Components.OrderedScriptedPlays, dest); break;
  // Rarity at 98 goes through as, while RarityValue at 410 goes through a direct cast. The keys
  // cannot stand in for each other: a boxed RarityValue sent with key 98 becomes null here, and a
  // Rarity sent with key 410 throws InvalidCastException.
  case 98: Write(value as global::BravoNor.Engine.Components.Rarity, dest); break;
  case 99: Write(value as global::BravoNor.Engine.Components.CreateLane, dest); break;
  case 100: Write(value as global::BravoNor.Engine.Components.EffectEntityGrouping, dest); break;
  case 101: Write(value as global::BravoNor.Engine.Components.MoveCardToTopOfDeck, dest); break;
  case 102: Write(value as global::BravoNor.Engine.Components.ForcedSuperblock, dest); break;
  case 103: Write(value as global::BravoNor.Engine.Components.Subtypes, dest); break;
  case 104: Write(value as global::BravoNor.Engine.Components.Tags, dest); break;
  case 105: Write(value as global::BravoNor.Engine.Components.GrantableAbility, dest); break;
  case 106: Write(value as global::BravoNor.Engine.Components.Armor, dest); break;
  case 107: Write(value as global::BravoNor.Engine.Components.LaneCombatHistory, dest); break;
  case 108: Write(value as global::BravoNor.Engine.Components.LethalDamageList, dest); break;
  case 109: Write(value as global::BravoNor.Engine.Components.Player, dest); break;
  case 110: Write(value as global::BravoNor.Engine.Components.SuperBlockHistory, dest); break;
  case 111: Write(value as global::BravoNor.Engine.Components.MinHealthSource, dest); break;
  case 112: Write(value as global::BravoNor.Engine.Components.EffectValueDescriptor, dest); break;
  case 113: Write(value as global::BravoNor.Engine.Components.SplashDamage, dest); break;
  // Multiplier at 114 and the types at 123 through 129 each have a key of their own. A further
  // type of this kind needs its own case; reusing 114 would only work if the type derives from
  // Multiplier, and even then it would reach the Multiplier overload.
  case 114: Write(value as global::BravoNor.Engine.Components.Multiplier, dest); break;
  case 115: Write(value as global::BravoNor.Engine.Components.DamageEffectRedirectorContext, dest); break;
  case 116: Write(value as global::BravoNor.Engine.Components.ShowTriggeredIcon, dest); break;
  case 117: Write(value as global::BravoNor.Engine.Components.TurnTimer, dest); break;
  case 118: Write(value as global::BravoNor.Engine.Components.InLimbo, dest); break;
  case 119: Write(value as global::BravoNor.Engine.Components.CreationSource, dest); break;
  case 120: Write(value as global::BravoNor.Engine.Components.CardIdQueue, dest); break;
  case 121: Write(value as global::BravoNor.Engine.Components.EffectEntities, dest); break;
  case 122: Write(value as global::BravoNor.Engine.Components.HeraldEntities, dest); break;
  case 123: Write(value as global::BravoNor.Engine.Components.HeroHealthMultiplier, dest); break;
  case 124: Write(value as global::BravoNor.Engine.Components.QueryMultiplier, dest); break;
  case 125: Write(value as global::BravoNor.Engine.Components.TargetAttackMultiplier, dest); break;
  case 126: Write(value as global::BravoNor.Engine.Components.TargetHealthMultiplier, dest); break;
  case 127: Write(value as global::BravoNor.Engine.Components.SunGainedMultiplier, dest); break;
  case 128: Write(value as global::BravoNor.Engine.Components.TargetAttackOrHealthMultiplier, dest); break;
  case 129: Write(value as global::BravoNor.Engine.Components.DrawnCardCostMultiplier, dest); break;
  case 130: Write(value as global::BravoNor.Engine.Components.Burst, dest); break;
  case 131: Write(value as global::BravoNor.Engine.Components.WaterTerrain, dest); break;
  case 132: Write(value as global::BravoNor.Engine.Components.Continuous, dest); break;
  case 133: Write(value as global::BravoNor.Engine.Components.DestroyCardEffectDescriptor, dest); break;
  case 134: Write(value as global::BravoNor.Engine.Components.DiscardFromPlayTrigger, dest); break;
  case 135: Write(value as global::BravoNor.Engine.Components.ExtraAttackEffectDescriptor, dest); break;
  case 136: Write(value as global::BravoNor.Engine.Components.FaceDown, dest); break;
  case 137: Write(value as global::BravoNor.Engine.Components.GrassTerrain, dest); break;
  case 138: Write(value as global::BravoNor.Engine.Components.HighgroundTerrain, dest); break;
  case 139: Write(value as global::BravoNor.Engine.Components.MoveCardToLanesEffectDescriptor, dest); break;
  case 140: Write(value as global::BravoNor.Engine.Components.Plants, dest); break;
  case 141: Write(value as global::BravoNor.Engine.Components.PlaysFaceDown, dest); break;
  case 142: Write(value as global::BravoNor.Engine.Components.PlayTrigger, dest); break;
  case 143: Write(value as global::BravoNor.Engine.Components.ReturnCardToPlayersDeckEffectDescriptor, dest); break;
  case 144: Write(value as global::BravoNor.Engine.Components.RevealTrigger, dest); break;
  case 145: Write(value as global::BravoNor.Engine.Components.Slowed, dest); break;
  case 146: Write(value as global::BravoNor.Engine.Components.SlowEffectDescriptor, dest); break;
  case 147: Write(value as global::BravoNor.Engine.Components.SuperpowerPoolElement, dest); break;
  case 148: Write(value as global::BravoNor.Engine.Components.Surprise, dest); break;
  case 149: Write(value as global::BravoNor.Engine.Components.TargetedEffectComponent, dest); break;
  case 150: Write(value as global::BravoNor.Engine.Components.TargetsCardAndLaneComponent, dest); break;
  case 151: Write(value as global::BravoNor.Engine.Components.Zombies, dest); break;
  case 152: Write(value as global::BravoNor.Engine.Components.Superpower, dest); break;
  case 153: Write(value as global::BravoNor.Engine.Components.FreeSunCost, dest); break;
  case 154: Write(value as global::BravoNor.Engine.Components.TurnStartTrigger, dest); break;
  case 155: Write(value as global::BravoNor.Engine.Components.ReturnToHandFromPlayEffectDescriptor, dest); break;
  case 156: Write(value as global::BravoNor.Engine.Components.Unplayable, dest); break;
  case 157: Write(value as global::BravoNor.Engine.Components.Mulligan, dest); break;
  case 158: Write(value as global::BravoNor.Engine.Components.InitialDraw, dest); break;
  case 159: Write(value as global::BravoNor.Engine.Components.DamageTrigger, dest); break;
  case 160: Write(value as global::BravoNor.Engine.Components.DeadlyDamage, dest); break;
  case 161: Write(value as global::BravoNor.Engine.Components.MarkedForDeath, dest); break;
  case 162: Write(value as global::BravoNor.Engine.Components.LaneCombatEndTrigger, dest); break;
  case 163: Write(value as global::BravoNor.Engine.Components.DrawCardTrigger, dest); break;
  case 164: Write(value as global::BravoNor.Engine.Components.BuffTrigger, dest); break;
  case 165: Write(value as global::BravoNor.Engine.Components.CreateInFront, dest); break;
  case 166: Write(value as global::BravoNor.Engine.Components.SlowedTrigger, dest); break;
  case 167: Write(value as global::BravoNor.Engine.Components.DestroyCardTrigger, dest); break;
  case 168: Write(value as global::BravoNor.Engine.Components.ExtraAttackTrigger, dest); break;
  case 169: Write(value as global::BravoNor.Engine.Components.HealTrigger, dest); break;
  case 170: Write(value as global::BravoNor.Engine.Components.LaneCombatStartTrigger, dest); break;
  case 171: Write(value as global::BravoNor.Engine.Components.CombatStartTrigger, dest); break;
  case 172: Write(value as global::BravoNor.Engine.Components.CombatEndTrigger, dest); break;
  case 173: Write(value as global::BravoNor.Engine.Components.Multishot, dest); break;
  case 174: Write(value as global::BravoNor.Engine.Components.TriggeredThisTurn, dest); break;
  case 175: Write(value as global::BravoNor.Engine.Components.OncePerTurnCondition, dest); break;
  case 176: Write(value as global::BravoNor.Engine.Components.TurnIntoGravestoneEffectDescriptor, dest); break;
  case 177: Write(value as global::BravoNor.Engine.Components.ShuffleGravestonesEffectDescriptor, dest); break;
  case 178: Write(value as global::BravoNor.Engine.Components.SurprisePhaseStartTrigger, dest); break;
  case 179: Write(value as global::BravoNor.Engine.Components.TriggeredThisGame, dest); break;
  case 180: Write(value as global::BravoNor.Engine.Components.OncePerGameCondition, dest); break;
  case 181: Write(value as global::BravoNor.Engine.Components.DamageEffectRedirector, dest); break;
  case 182: Write(value as global::BravoNor.Engine.Components.MoveTrigger, dest); break;
  case 183: Write(value as global::BravoNor.Engine.Components.DiesWhenDrawingOnEmpyDeck, dest); break;
  case 184: Write(value as global::BravoNor.Engine.Components.SuperBlockCard, dest); break;
  case 185: Write(value as global::BravoNor.Engine.Components.TurnInterruptTimer, dest); break;
  case 186: Write(value as global::BravoNor.Engine.Components.TimedTurns, dest); break;
  case 187: Write(value as global::BravoNor.Engine.Components.Dead, dest); break;
  case 188: Write(value as global::BravoNor.Engine.Components.Triggered, dest); break;
  case 189: Write(value as global::BravoNor.Engine.Components.BoardAbility, dest); break;
  case 190: Write(value as global::BravoNor.Engine.Components.PrimarySuperpower, dest); break;
  case 191: Write(value as global::BravoNor.Engine.Components.RevealPhaseEndTrigger, dest); break;
  case 192: Write(value as global::BravoNor.Engine.Components.DeckElement, dest); break;
  case 193: Write(value as global::BravoNor.Engine.Components.Environment, dest); break;
  case 194: Write(value as global::BravoNor.Engine.Components.EnterBoardTrigger, dest); break;
  case 195: Write(value as global::BravoNor.Engine.Components.Unusable, dest); break;
  case 196: Write(value as global::BravoNor.Engine.Components.DrawCardFromSubsetTrigger, dest); break;
  case 197: Write(value as global::BravoNor.Engine.Components.Blocking, dest); break;
  // Keys 198 through 213 are descriptor types. EffectDescriptor itself is at 66, and
  // DamageEffectDescriptor at 63 sits apart from this run, so the keys of related descriptors are
  // not contiguous and cannot be worked out from a range.
  case 198: Write(value as global::BravoNor.Engine.Components.RemovableEffectDescriptor, dest); break;
  case 199: Write(value as global::BravoNor.Engine.Components.DrawCardEffectDescriptor, dest); break;
  case 200: Write(value as global::BravoNor.Engine.Components.HealEffectDescriptor, dest); break;
  case 201: Write(value as global::BravoNor.Engine.Components.AttackInLaneEffectDescriptor, dest); break;
  case 202: Write(value as global::BravoNor.Engine.Components.GainSunEffectDescriptor, dest); break;
  case 203: Write(value as global::BravoNor.Engine.Components.CreateCardEffectDescriptor, dest); break;
  case 204: Write(value as global::BravoNor.Engine.Components.CreateCardFromSubsetEffectDescriptor, dest); break;
  case 205: Write(value as global::BravoNor.Engine.Components.DrawCardFromSubsetEffectDescriptor, dest); break;
  case 206: Write(value as global::BravoNor.Engine.Components.TransformIntoCardFromSubsetEffectDescriptor, dest); break;
  case 207: Write(value as global::BravoNor.Engine.Components.ChargeBlockMeterEffectDescriptor, dest); break;
  case 208: Write(value as global::BravoNor.Engine.Components.CreateCardInDeckEffectDescriptor, dest); break;
  case 209: Write(value as global::BravoNor.Engine.Components.DamageEffectRedirectorDescriptor, dest); break;
  case 210: Write(value as global::BravoNor.Engine.Components.SetStatEffectDescriptor, dest); break;
  case 211: Write(value as global::BravoNor.Engine.Components.BuffEffectDescriptor, dest); break;
  case 212: Write(value as global::BravoNor.Engine.Components.GrantAbilityEffectDescriptor, dest); break;
  case 213: Write(value as global::BravoNor.Engine.Components.ModifySunCostEffectDescriptor, dest); break;
  case 214: Write(value as global::BravoNor.Engine.Components.DamageImmunity, dest); break;
  case 215: Write(value as global::BravoNor.Engine.Components.Deadly, dest); break;
  case 216: Write(value as global::BravoNor.Engine.Components.Frenzy, dest); break;
  case 217: Write(value as global::BravoNor.Engine.Components.Truestrike, dest); break;
  case 218: Write(value as global::BravoNor.Engine.Components.Strikethrough, dest); break;
  case 219: Write(value as global::BravoNor.Engine.Components.Afterlife, dest); break;
  case 220: Write(value as global::BravoNor.Engine.Components.MinHealth, dest); break;
  case 221: Write(value as global::BravoNor.Engine.Components.NoExtraAttacks, dest); break;
  case 222: Write(value as global::BravoNor.Engine.Components.GravestoneSpy, dest); break;
  case 223: Write(value as global::BravoNor.Engine.Components.Teamup, dest); break;
  case 224: Write(value as global::BravoNor.Engine.Components.Aquatic, dest); break;
  case 225: Write(value as global::BravoNor.Engine.Components.CanPlayFighterInSurprisePhase, dest); break;
  case 226: Write(value as global::BravoNor.Engine.Components.Mustache, dest); break;
  case 227: Write(value as global::BravoNor.Engine.Components.AttackOverride, dest); break;
  // Filter types are split across the block: EntityFilter at 76, this run from 228 to 233, and
  // PrimaryTargetFilter and SecondaryTargetFilter at 237 and 238. The conditions at 234 to 236
  // fall between the two groups of filters.
  case 228: Write(value as global::BravoNor.Engine.Components.TargetEntityFilter, dest); break;
  case 229: Write(value as global::BravoNor.Engine.Components.TriggerSourceFilter, dest); break;
  case 230: Write(value as global::BravoNor.Engine.Components.TriggerTargetFilter, dest); break;
  // NonBlockingEffect, BlockingEffect and UnresolvableBlockingEffect sit in BravoNor.Engine, not
  // in the Effects namespace. Their keys still fall between the component block and the Effects
  // block, so they are ordered by position in the list and not grouped by namespace.
  case 231: Write(value as global::BravoNor.Engine.Components.SelfEntityFilter, dest); break;
  case 232: Write(value as global::BravoNor.Engine.Components.SelfLaneEntityFilter, dest); break;
  case 233: Write(value as global::BravoNor.Engine.Components.TargetLaneEntityFilter, dest); break;
  case 234: Write(value as global::BravoNor.Engine.Components.PlayerInfoCondition, dest); break;
  case 235: Write(value as global::BravoNor.Engine.Components.QueryEntityCondition, dest); break;
  case 236: Write(value as global::BravoNor.Engine.Components.EffectValueCondition, dest); break;
  case 237: Write(value as global::BravoNor.Engine.Components.PrimaryTargetFilter, dest); break;
  case 238: Write(value as global::BravoNor.Engine.Components.SecondaryTargetFilter, dest); break;
  case 239: Write(value as global::BravoNor.Engine.Components.PrimaryTargets, dest); break;
  // PrimaryTargets (239) and SecondaryTargets (240) are separate from Targets (93) and
  // ActiveTargets (64). The key chooses among the four overloads, whatever inheritance links the
  // types may have.
  case 240: Write(value as global::BravoNor.Engine.Components.SecondaryTargets, dest); break;
  case 241: Write(value as global::BravoNor.Engine.Components.DrawOrder, dest); break;
  // CardPoolOverflow at 242 is the last key in the Components namespace run. The next key, 243,
  // belongs to a type outside that namespace.
  case 242: Write(value as global::BravoNor.Engine.Components.CardPoolOverflow, dest); break;
  // Since the literal in the label is the key, moving these three cases elsewhere in the switch
  // would leave their keys at 243, 244 and 245. Changing the literals is what would shift them.
  case 243: Write(value as global::BravoNor.Engine.NonBlockingEffect, dest); break;
  case 244: Write(value as global::BravoNor.Engine.BlockingEffect, dest); break;
  case 245: Write(value as global::BravoNor.Engine.UnresolvableBlockingEffect, dest); break;
  // Keys 246 through 342 are all in the Effects namespace. The run holds both non-generic effect
  // classes and closed forms of the generic PhaseEffect.
  case 246: Write(value as global::BravoNor.Engine.Effects.NullEffect, dest); break;
  case 247: Write(value as global::BravoNor.Engine.Effects.ChooseTargetBlockingEffect, dest); break;
  case 248: Write(value as global::BravoNor.Engine.Effects.EndOfTurnBlockingEffect, dest); break;
  case 249: Write(value as global::BravoNor.Engine.Effects.MainPhaseBlockingEffect, dest); break;
  case 250: Write(value as global::BravoNor.Engine.Effects.MulliganPhaseBlockingEffect, dest); break;
  case 251: Write(value as global::BravoNor.Engine.Effects.SuperblockPhaseBlockingEffect, dest); break;
  case 252: Write(value as global::BravoNor.Engine.Effects.SurprisePhaseBlockingEffect, dest); break;
  case 253: Write(value as global::BravoNor.Engine.Effects.PrepopulateCardPoolEffect, dest); break;
  case 254: Write(value as global::BravoNor.Engine.Effects.AttackInLaneEffect, dest); break;
  case 255: Write(value as global::BravoNor.Engine.Effects.BuffEffect, dest); break;
  case 256: Write(value as global::BravoNor.Engine.Effects.ChargeBlockMeterEffect, dest); break;
  case 257: Write(value as global::BravoNor.Engine.Effects.CheckDeathEffect, dest); break;
  case 258: Write(value as global::BravoNor.Engine.Effects.CheckFrenzyEffect, dest); break;
  case 259: Write(value as global::BravoNor.Engine.Effects.CheckSuperBlockEffect, dest); break;
  // Each closed PhaseEffect type is a distinct runtime type and gets its own key. The record
  // arguments seen here use 260, 261, 296, 298, 303, 314 and 320. A PhaseEffect over one record
  // cast with the key of another becomes null, because as does not convert between different
  // closed generics.
  case 260: Write(value as global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.ChooseTargetPhaseEndRecord>, dest); break;
  case 261: Write(value as global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.ChooseTargetPhaseStartRecord>, dest); break;
  case 262: Write(value as global::BravoNor.Engine.Effects.CombatPhaseEndEffect, dest); break;
  case 263: Write(value as global::BravoNor.Engine.Effects.CombatPhasePreStartEffect, dest); break;
  case 264: Write(value as global::BravoNor.Engine.Effects.CombatPhaseStartEffect, dest); break;
  case 265: Write(value as global::BravoNor.Engine.Effects.CreateCardEffect, dest); break;
  case 266: Write(value as global::BravoNor.Engine.Effects.CreateCardFromSubsetEffect, dest); break;
  case 267: Write(value as global::BravoNor.Engine.Effects.CreateCardInDeckEffect, dest); break;
  case 268: Write(value as global::BravoNor.Engine.Effects.CreatedCardEffect, dest); break;
  case 269: Write(value as global::BravoNor.Engine.Effects.DamageEffect, dest); break;
  case 270: Write(value as global::BravoNor.Engine.Effects.DeathByDeckEffect, dest); break;
  case 271: Write(value as global::BravoNor.Engine.Effects.DestroyCardEffect, dest); break;
  case 272: Write(value as global::BravoNor.Engine.Effects.DiscardFromDeckEffect, dest); break;
  case 273: Write(value as global::BravoNor.Engine.Effects.DiscardFromPlayEffect, dest); break;
  case 274: Write(value as global::BravoNor.Engine.Effects.DiscardSuperpowerCardEffect, dest); break;
  case 275: Write(value as global::BravoNor.Engine.Effects.DrawCardAbilityEffect, dest); break;
  case 276: Write(value as global::BravoNor.Engine.Effects.DrawCardEffect, dest); break;
  case 277: Write(value as global::BravoNor.Engine.Effects.DrawCardFromSubsetAbilityEffect, dest); break;
  case 278: Write(value as global::BravoNor.Engine.Effects.DrawCardFromSubsetEffect, dest); break;
  case 279: Write(value as global::BravoNor.Engine.Effects.DrawCardFromSuperpowerPoolEffect, dest); break;
  case 280: Write(value as global::BravoNor.Engine.Effects.EndMulliganEffect, dest); break;
  case 281: Write(value as global::BravoNor.Engine.Effects.ExtraAttackEffect, dest); break;
  case 282: Write(value as global::BravoNor.Engine.Effects.GrantAbilityEffect, dest); break;
  case 283: Write(value as global::BravoNor.Engine.Effects.GainSunEffect, dest); break;
  case 284: Write(value as global::BravoNor.Engine.Effects.HealEffect, dest); break;
  case 285: Write(value as global::BravoNor.Engine.Effects.KeepSuperblockCardEffect, dest); break;
  case 286: Write(value as global::BravoNor.Engine.Effects.LaneCombatEndEffect, dest); break;
  case 287: Write(value as global::BravoNor.Engine.Effects.LaneCombatPreStartEffect, dest); break;
  case 288: Write(value as global::BravoNor.Engine.Effects.LaneCombatStartEffect, dest); break;
  case 289: Write(value as global::BravoNor.Engine.Effects.MarkInitialDrawEffect, dest); break;
  case 290: Write(value as global::BravoNor.Engine.Effects.ModifySunCostEffect, dest); break;
  case 291: Write(value as global::BravoNor.Engine.Effects.MoveCardToLanesEffect, dest); break;
  case 292: Write(value as global::BravoNor.Engine.Effects.MoveToDiscardPileEffect, dest); break;
  case 293: Write(value as global::BravoNor.Engine.Effects.MulliganEffect, dest); break;
  case 294: Write(value as global::BravoNor.Engine.Effects.MulliganPhaseEndEffect, dest); break;
  case 295: Write(value as global::BravoNor.Engine.Effects.MulliganPhaseStartEffect, dest); break;
  case 296: Write(value as global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.PlantMainPhaseStartRecord>, dest); break;
  case 297: Write(value as global::BravoNor.Engine.Effects.PlayCardEffect, dest); break;
  case 298: Write(value as global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.PlayerPhaseEndRecord>, dest); break;
  case 299: Write(value as global::BravoNor.Engine.Effects.GenericMessageEffect, dest); break;
  case 300: Write(value as global::BravoNor.Engine.Effects.SuperblockPhaseEndEffect, dest); break;
  case 301: Write(value as global::BravoNor.Engine.Effects.SuperblockPhaseStartEffect, dest); break;
  case 302: Write(value as global::BravoNor.Engine.Effects.TriggeredAbilityEndEffect, dest); break;
  case 303: Write(value as global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.ZombieMainPhaseStartRecord>, dest); break;
  case 304: Write(value as global::BravoNor.Engine.Effects.PlaySuperblockCardEffect, dest); break;
  case 305: Write(value as global::BravoNor.Engine.Effects.RedirectAbilityStartEffect, dest); break;
  case 306: Write(value as global::BravoNor.Engine.Effects.RemoveGrantAbilityEffect, dest); break;
  case 307: Write(value as global::BravoNor.Engine.Effects.RemoveModifySunCostEffect, dest); break;
  case 308: Write(value as global::BravoNor.Engine.Effects.ResetLaneCombatHistoryEffect, dest); break;
  case 309: Write(value as global::BravoNor.Engine.Effects.ReturnToHandFromPlayEffect, dest); break;
  case 310: Write(value as global::BravoNor.Engine.Effects.ShuffleGravestonesEffect, dest); break;
  case 311: Write(value as global::BravoNor.Engine.Effects.RemoveBuffEffect, dest); break;
  case 312: Write(value as global::BravoNor.Engine.Effects.ReturnCardToPlayersDeckEffect, dest); break;
  case 313: Write(value as global::BravoNor.Engine.Effects.RevealEffect, dest); break;
  case 314: Write(value as global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.RevealPhaseEndRecord>, dest); break;
  case 315: Write(value as global::BravoNor.Engine.Effects.RevealPhaseStartEffect, dest); break;
  case 316: Write(value as global::BravoNor.Engine.Effects.SelectTargetEffect, dest); break;
  case 317: Write(value as global::BravoNor.Engine.Effects.ShuffleCardPoolEffect, dest); break;
  case 318: Write(value as global::BravoNor.Engine.Effects.SlowEffect, dest); break;
  case 319: Write(value as global::BravoNor.Engine.Effects.StartGameEffect, dest); break;
  case 320: Write(value as global::BravoNor.Engine.Effects.PhaseEffect<global::BravoNor.Engine.Records.ZombieSurprisePhaseStartRecord>, dest); break;
  case 321: Write(value as global::BravoNor.Engine.Effects.TransformedCardEffect, dest); break;
  case 322: Write(value as global::BravoNor.Engine.Effects.TransformIntoCardFromSubsetEffect, dest); break;
  case 323: Write(value as global::BravoNor.Engine.Effects.TriggeredAbilityStartEffect, dest); break;
  case 324: Write(value as global::BravoNor.Engine.Effects.TurnEndEffect, dest); break;
  case 325: Write(value as global::BravoNor.Engine.Effects.TurnIntoGravestoneEffect, dest); break;
  case 326: Write(value as global::BravoNor.Engine.Effects.TurnStartCompleteEffect, dest); break;
  case 327: Write(value as global::BravoNor.Engine.Effects.TurnStartEffect, dest); break;
  case 328: Write(value as global::BravoNor.Engine.Effects.UnslowEffect, dest); break;
  case 329: Write(value as global::BravoNor.Engine.Effects.FrenzyEffect, dest); break;
  case 330: Write(value as global::BravoNor.Engine.Effects.StateCheckEffect, dest); break;
  case 331: Write(value as global::BravoNor.Engine.Effects.SetStatEffect, dest); break;
  case 332: Write(value as global::BravoNor.Engine.Effects.RedirectedDamageEffect, dest); break;
  case 333: Write(value as global::BravoNor.Engine.Effects.ExtraAttackInLaneEffect, dest); break;
  case 334: Write(value as global::BravoNor.Engine.Effects.ConcedeEffect, dest); break;
  case 335: Write(value as global::BravoNor.Engine.Effects.LoseEffect, dest); break;
  // Keys 336 through 342 are non-generic phase effects. Several share a stem with a generic form
  // keyed earlier: ChooseTargetPhaseEndEffect (338) and PhaseEffect<ChooseTargetPhaseEndRecord>
  // (260) are different types. So are RevealPhaseEndEffect (337) and the generic at 314, and
  // PlayerPhaseEndEffect (340) and the generic at 298. Swapping these keys would send each value
  // to the other's overload as null.
  case 336: Write(value as global::BravoNor.Engine.Effects.SurprisePhaseStartEffect, dest); break;
  case 337: Write(value as global::BravoNor.Engine.Effects.RevealPhaseEndEffect, dest); break;
  case 338: Write(value as global::BravoNor.Engine.Effects.ChooseTargetPhaseEndEffect, dest); break;
  case 339: Write(value as global::BravoNor.Engine.Effects.ZombieMainPhaseStartEffect, dest); break;
  case 340: Write(value as global::BravoNor.Engine.Effects.PlayerPhaseEndEffect, dest); break;
  case 341: Write(value as global::BravoNor.Engine.Effects.PlantMainPhaseStartEffect, dest); break;
  case 342: Write(value as global::BravoNor.Engine.Effects.ChooseTargetPhaseStartEffect, dest); break;
  // Keys 343 through 347 are core types of the BravoNor.Engine namespace itself. An instance of a
  // type derived from Component sent with key 345 passes as and reaches the Component overload,
  // not the overload of its own key.
  case 343: Write(value as global::BravoNor.Engine.EffectQueue, dest); break;
  case 344: Write(value as global::BravoNor.Engine.EntityQuery, dest); break;
  case 345: Write(value as global::BravoNor.Engine.Component, dest); break;
  case 346: Write(value as global::BravoNor.Engine.EntityModel, dest); break;
  case 347: Write(value as global::BravoNor.Engine.Entity, dest); break;
  // Components.Data types are spread out: ModifiableCounterGroup at 348, IntModifier,
  // ModifiableInt and CardPoolEntry at 351 to 353, then ActivationTime at 417 and
  // ModifiableCounterEntry at 428. Anyone searching for this namespace has to look at all four
  // places.
  case 348: Write(value as global::BravoNor.Engine.Components.Data.ModifiableCounterGroup, dest); break;
  // EffectTag uses a direct cast rather than as, so a value of an unrelated type throws
  // InvalidCastException here instead of reaching the overload as null. EffectTagType at 429 is a
  // separate key.
  case 349: Write((global::BravoNor.Engine.EffectTag)value, dest); break;
  case 350: Write(value as global::BravoNor.Engine.Components.PlayerIdData, dest); break;
  case 351: Write(value as global::BravoNor.Engine.Components.Data.IntModifier, dest); break;
  case 352: Write(value as global::BravoNor.Engine.Components.Data.ModifiableInt, dest); break;
  case 353: Write(value as global::BravoNor.Engine.Components.Data.CardPoolEntry, dest); break;
  case 354: Write(value as global::BravoNor.Engine.Components.SuperBlockTable, dest); break;
  case 355: Write(value as global::BravoNor.Engine.Components.SuperBlockTableEntry, dest); break;
  // Keys 356 through 378 mix the Data and Utilities namespaces. FunnelPersistence and
  // UIBehaviorProgressPersistence at 360 and 361 sit inside the Data run, so namespace is no guide
  // to a key. NodeWinLossRecord and ProgressionNodeRecord here also appear as pair values at 430
  // and 431.
  case 356: Write(value as global::BravoNor.Engine.Data.NodeWinLossRecord, dest); break;
  case 357: Write(value as global::BravoNor.Engine.Data.ProgressionNodeRecord, dest); break;
  case 358: Write(value as global::BravoNor.Engine.Data.ProgressionData, dest); break;
  case 359: Write(value as global::BravoNor.Engine.Data.SpkiHashCache, dest); break;
  case 360: Write(value as global::BravoNor.Engine.Utilities.FunnelPersistence, dest); break;
  case 361: Write(value as global::BravoNor.Engine.Utilities.UIBehaviorProgressPersistence, dest); break;
  case 362: Write(value as global::BravoNor.Engine.Data.BoosterPackContents, dest); break;
  case 363: Write(value as global::BravoNor.Engine.Data.UnopenedBoosterPack, dest); break;
  case 364: Write(value as global::BravoNor.Engine.Data.EventProgress, dest); break;
  case 365: Write(value as global::BravoNor.Engine.Data.PlayerInventory, dest); break;
  case 366: Write(value as global::BravoNor.Engine.Data.User, dest); break;
  case 367: Write(value as global::BravoNor.Engine.Data.LocalData, dest); break;
  // CustomDeckList (368) and CustomDeckListCollection (369) are separate keys, as are PlayerDeck
  // (370) and PlayerDeckCollection (371). A list of CustomDeckList also appears as the value of
  // the string-keyed pair at 444.
  case 368: Write(value as global::BravoNor.Engine.Data.CustomDeckList, dest); break;
  case 369: Write(value as global::BravoNor.Engine.Data.CustomDeckListCollection, dest); break;
  case 370: Write(value as global::BravoNor.Engine.Data.PlayerDeck, dest); break;
  case 371: Write(value as global::BravoNor.Engine.Data.PlayerDeckCollection, dest); break;
  case 372: Write(value as global::BravoNor.Engine.Data.QuestEventProgression, dest); break;
  case 373: Write(value as global::BravoNor.Engine.Data.ClientQuestData, dest); break;
  case 374: Write(value as global::BravoNor.Engine.Data.QuestReward, dest); break;
  case 375: Write(value as global::BravoNor.Engine.Data.QuestProgression, dest); break;
  case 376: Write(value as global::BravoNor.Engine.Data.QuestProgress, dest); break;
  case 377: Write(value as global::BravoNor.Engine.Data.PurchaseHistorySummary, dest); break;
  case 378: Write(value as global::BravoNor.Engine.Data.ProductSummary, dest); break;
  // Keys 379 through 400 are mostly Dtos types. PlayerParameters from Utilities at 394, and
  // IdentityReconciliation and friend types from the engine namespace at 380 to 383, show again
  // that namespace does not decide the key.
  case 379: Write(value as global::BravoNor.Engine.Dtos.PvpData, dest); break;
  case 380: Write(value as global::BravoNor.Engine.IdentityReconciliationSelections, dest); break;
  case 381: Write(value as global::BravoNor.Engine.IdentityReconciliationHistory, dest); break;
  case 382: Write(value as global::BravoNor.Engine.FriendInformation, dest); break;
  case 383: Write(value as global::BravoNor.Engine.FriendsInformationCache, dest); break;
  case 384: Write(value as global::BravoNor.Engine.Data.NewCardData, dest); break;
  case 385: Write(value as global::BravoNor.Engine.Data.NewCardTracker, dest); break;
  case 386: Write(value as global::BravoNor.Engine.Dtos.Play, dest); break;
  case 387: Write(value as global::BravoNor.Engine.Dtos.GameCommandDto, dest); break;
  case 388: Write(value as global::BravoNor.Engine.Dtos.CommandFailureResponseDto, dest); break;
  case 389: Write(value as global::BravoNor.Engine.Dtos.CommandSuccessResponseDto, dest); break;
  case 390: Write(value as global::BravoNor.Engine.Dtos.JoinGameWithTicketCommandDto, dest); break;
  case 391: Write(value as global::BravoNor.Engine.Dtos.ClientPvpResponseDto, dest); break;
  case 392: Write(value as global::BravoNor.Engine.Dtos.PvpConfig, dest); break;
  case 393: Write(value as global::BravoNor.Engine.Dtos.RngSeedData, dest); break;
  case 394: Write(value as global::BravoNor.Engine.Utilities.PlayerParameters, dest); break;
  case 395: Write(value as global::BravoNor.Engine.Dtos.JoinRequestDto, dest); break;
  case 396: Write(value as global::BravoNor.Engine.Dtos.JoinResponseDto, dest); break;
  case 397: Write(value as global::BravoNor.Engine.Dtos.PlayerSelectionData, dest); break;
  case 398: Write(value as global::BravoNor.Engine.Dtos.PvpEnvelopeMessage, dest); break;
  case 399: Write(value as global::BravoNor.Engine.Dtos.CommitGemsPurchaseRequestDto, dest); break;
  // DeckResponseDto is the only Dtos key reached through a direct cast. A mismatched value throws
  // InvalidCastException here, unlike its neighbours, which pass null on to their overloads.
  case 400: Write((global::BravoNor.Engine.Dtos.DeckResponseDto)value, dest); break;
  // Effect at 401 and EffectContext at 402 are followed by three collection types at 403 to 405.
  // Effect also appears as the list element type in the pair at 453.
  case 401: Write(value as global::BravoNor.Engine.Effect, dest); break;
  case 402: Write(value as global::BravoNor.Engine.EffectContext, dest); break;
  case 403: Write(value as global::BravoNor.Engine.EffectCollection, dest); break;
  case 404: Write(value as global::BravoNor.Engine.SuperBlockEffectCollection, dest); break;
  case 405: Write(value as global::BravoNor.Engine.TriggeredEffectCollection, dest); break;
  // TriggerData at 406 also serves as the key type of the pair at 453, which has its own case. A
  // TriggerData instance belongs here; a pair containing one belongs at 453.
  case 406: Write(value as global::BravoNor.Engine.TriggerData, dest); break;
  // From 407 to the end, every case uses a direct cast. Direction is a type nested inside
  // InAdjacentLaneQuery and is keyed separately from that query (25). Passing the query instance
  // with key 407 throws InvalidCastException rather than writing anything.
  case 407: Write((global::BravoNor.Engine.Queries.InAdjacentLaneQuery.Direction)value, dest); break;
  case 408: Write((global::BravoNor.Engine.Queries.StatComparisonOperator)value, dest); break;
  // KeyValuePair is a struct, so value arrives boxed and this cast unboxes it. A null value throws
  // NullReferenceException, and a boxed pair with other type arguments throws
  // InvalidCastException. Example: a boxed KeyValuePair<int, List<int>> holding 3 and a list of
  // two ints is unboxed and handed whole to its Write overload.
  case 409: Write((System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<int>>)value, dest); break;
  case 410: Write((global::BravoNor.Engine.Components.RarityValue)value, dest); break;
  case 411: Write((global::BravoNor.Engine.Components.LaneType)value, dest); break;
  case 412: Write((System.Collections.Generic.KeyValuePair<int, bool>)value, dest); break;
  // Each closed KeyValuePair is its own type. KeyValuePair<EffectValue, EffectValue> here and
  // KeyValuePair<EffectValue, int> at 414 cannot share a key, because unboxing one as the other
  // throws InvalidCastException.
  case 413: Write((System.Collections.Generic.KeyValuePair<global::BravoNor.Engine.Effects.EffectValue, global::BravoNor.Engine.Effects.EffectValue>)value, dest); break;
  case 414: Write((System.Collections.Generic.KeyValuePair<global::BravoNor.Engine.Effects.EffectValue, int>)value, dest); break;
  case 415: Write((global::BravoNor.Engine.FactionType)value, dest); break;
  case 416: Write((global::BravoNor.Engine.Effects.EffectDuration)value, dest); break;
  case 417: Write((global::BravoNor.Engine.Components.Data.ActivationTime)value, dest); break;
  case 418: Write((global::BravoNor.Engine.Effects.DeckPosition)value, dest); break;
  case 419: Write((global::BravoNor.Engine.Components.CardStat)value, dest); break;
  case 420: Write((global::BravoNor.Engine.Components.GrantableAbilityType)value, dest); break;
  case 421: Write((global::BravoNor.Engine.Components.TargetSelectionType)value, dest); break;
  case 422: Write((global::BravoNor.Engine.Components.TargetScopeType)value, dest); break;
  case 423: Write((global::BravoNor.Engine.Components.TargetScopeSortValue)value, dest); break;
  case 424: Write((global::BravoNor.Engine.Components.TargetScopeSortMethod)value, dest); break;
  case 425: Write((global::BravoNor.Engine.Components.AdditionalTargetType)value, dest); break;
  case 426: Write((global::BravoNor.Engine.Components.QueryEntityConditionEvaluationType)value, dest); break;
  case 427: Write((global::BravoNor.Engine.Effects.EffectValue)value, dest); break;
  // ModifiableCounterEntry is cast directly, apart from ModifiableCounterGroup at 348, which uses
  // as. A ModifiableCounterGroup sent with this key throws InvalidCastException instead of passing
  // null.
  case 428: Write((global::BravoNor.Engine.Components.Data.ModifiableCounterEntry)value, dest); break;
  case 429: Write((global::BravoNor.Engine.EffectTagType)value, dest); break;
  // This pair pairs an int with the NodeWinLossRecord keyed at 356, and the next case does the
  // same with ProgressionNodeRecord at 357. The pair and the record are different types, so each
  // has its own key.
  case 430: Write((System.Collections.Generic.KeyValuePair<int, global::BravoNor.Engine.Data.NodeWinLossRecord>)value, dest); break;
  case 431: Write((System.Collections.Generic.KeyValuePair<int, global::BravoNor.Engine.Data.ProgressionNodeRecord>)value, dest); break;
  // KeyValuePair<string, string> at 432 also appears nested inside the pairs at 440 and 442. The
  // outer pair is keyed by its own case, while the inner pair is a type argument of it.
  case 432: Write((System.Collections.Generic.KeyValuePair<string, string>)value, dest); break;
  case 433: Write((global::BravoNor.Engine.Data.InventoryType)value, dest); break;
  // KeyValuePair<int, int> at 434 and KeyValuePair<string, int> at 435 differ only in the key type
  // but are separate cases. Example: a boxed pair of string and 5 sent with key 434 throws
  // InvalidCastException.
  case 434: Write((System.Collections.Generic.KeyValuePair<int, int>)value, dest); break;
  case 435: Write((System.Collections.Generic.KeyValuePair<string, int>)value, dest); break;
  case 436: Write((System.Collections.Generic.KeyValuePair<string, global::BravoNor.Engine.Data.EventProgress>)value, dest); break;
  case 437: Write((System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<int>>)value, dest); break;
  case 438: Write((System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.Dictionary<string, long>>)value, dest); break;
  // A pair of string and DateTime unboxes like the other pairs. The DateTime is carried inside the
  // pair rather than having a key of its own here.
  case 439: Write((System.Collections.Generic.KeyValuePair<string, System.DateTime>)value, dest); break;
  // Nested pairs are keyed by their outermost closed type. This one pairs FactionType (415) with a
  // KeyValuePair<string, string> (432), and 454 does the same with a list of such pairs. All three
  // are distinct keys.
  case 440: Write((System.Collections.Generic.KeyValuePair<global::BravoNor.Engine.FactionType, System.Collections.Generic.KeyValuePair<string, string>>)value, dest); break;
  case 441: Write((global::BravoNor.Engine.PvpMode)value, dest); break;
  case 442: Write((System.Collections.Generic.KeyValuePair<global::BravoNor.Engine.FactionType, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>>)value, dest); break;
  case 443: Write((global::BravoNor.Engine.Data.PlayerDataLevel)value, dest); break;
  case 444: Write((System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<global::BravoNor.Engine.Data.CustomDeckList>>)value, dest); break;
  case 445: Write((global::BravoNor.Engine.Data.QuestType)value, dest); break;
  case 446: Write((global::BravoNor.Engine.Data.QuestProgression.ProgressionState)value, dest); break;
  case 447: Write((System.Collections.Generic.KeyValuePair<string, global::BravoNor.Engine.Data.ProductSummary>)value, dest); break;
  case 448: Write((System.Collections.Generic.KeyValuePair<string, global::BravoNor.Engine.FriendInformation>)value, dest); break;
  case 449: Write((System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.Dictionary<int, global::BravoNor.Engine.Data.NewCardData>>)value, dest); break;
  case 450: Write((global::BravoNor.Engine.Dtos.PlayType)value, dest); break;
  case 451: Write((System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.Dictionary<int, int>>)value, dest); break;
  case 452: Write((global::BravoNor.Engine.Effects.TargetingPhase)value, dest); break;
  // TriggerData paired with a list of Effect is keyed once at 453, separately from TriggerData
  // (406) and Effect (401). Unboxing requires exactly this closed pair type.
  case 453: Write((System.Collections.Generic.KeyValuePair<global::BravoNor.Engine.TriggerData, System.Collections.Generic.List<global::BravoNor.Engine.Effect>>)value, dest); break;
  case 454: Write((System.Collections.Generic.KeyValuePair<string, long>)value, dest); break;
  // 455 is the highest key handled. A value sent with any larger key leaves the switch with
  // nothing written, so a newly keyed type needs its own case here with the same key the model
  // assigns to it.
  case 455: Write((System.Collections.Generic.KeyValuePair<int, global::BravoNor.Engine.Data.NewCardData>)value, dest); break;
}
}
}
#pragma warning restore CS0108
