/*
 * Turns a fighter's attack into a pooled list of effects. For each lane the fighter is in, a
 * slowed fighter yields only an unslow effect, and a fighter that will do no damage or is
 * face-down yields nothing. Otherwise every opponent is attacked in that lane: with multishot also
 * in the adjacent lanes, with strikethrough hitting every attackable fighter plus the player, and
 * otherwise hitting the first attackable fighter or the player. Splash then hits one enemy fighter
 * in each adjacent lane. The caller owns the returned list and must return it to the
 * InstanceManager.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Queries;
using BravoNor.Engine.Effects;
using BravoNor.Core.Utilities;
using System.Collections.Generic;

namespace BravoNor.Core.Systems.Utilities
{
    public class FighterDamageEffectCreator
    {
        [Inject]
        public EntityModel Entities { private get; set; }

        [Inject]
        public InstanceManager InstanceManager { private get; set; }

        [Inject]
        public AttackValueProvider AttackProvider { private get; set; }

        [Inject]
        public EntityFinder Finder { private get; set; }

        [Inject]
        public PlayableLocationEntityFinder LaneFinder { private get; set; }

        [Inject]
        public TargetableFighterChecker TargetableFighterChecker { private get; set; }

        public PoolableList<Effect> CreateEffectsForFighter(int fighterId)
        {
            // The list is acquired before any checks, so even a fighter outside every lane gets an
            // empty list the caller can return.
            PoolableList<Effect> result = InstanceManager.Acquire<PoolableList<Effect>>(true);

            Entity fighter = Entities.GetEntityById(fighterId);
            LaneElement laneElement = fighter.GetComponent<LaneElement>();
            if (laneElement == null)
            {
                return result;
            }

            foreach (int laneId in laneElement.LaneIds)
            {
                PoolableList<Effect> effects = CreateEffectsForFighterInLane(fighter, laneId);
                result.AddRange(effects);
                // Per-lane lists are merged into the result and given back to the pool at once.
                InstanceManager.Return(effects);
            }
            return result;
        }

        /// <summary>
        /// Computes one lane's effects, reading the attack value through AttackProvider before any
        /// checks.
        /// </summary>
        public PoolableList<Effect> CreateEffectsForFighterInLane(Entity fighter, int laneId)
        {
            AttackData attackData = AttackProvider.GetAttackDataForCard(fighter);
            bool faceDown = EntityUtils.IsType<FaceDown>(fighter);
            // Slowed is checked first. A slowed fighter only gets unslowed, and it does not attack
            // even with positive damage.
            if (EntityUtils.IsType<Slowed>(fighter))
            {
                var result = InstanceManager.Acquire<PoolableList<Effect>>(true);
                CreateAndAddUnslowEffect(fighter.Id, result);
                return result;
            }
            // The non-short-circuit | evaluates both operands. Either zero or negative damage, or
            // being face-down, gives an empty list.
            if (attackData.WillDoDamage() == false | faceDown)
            {
                return InstanceManager.Acquire<PoolableList<Effect>>(true);
            }
            return CreateEffectsForAttackingInLane(fighter, laneId, attackData);
        }

        /// <summary>
        /// Entry point for a raw damage amount from a source card. It skips the slowed and
        /// face-down checks, and its AttackData is never flagged as overridden.
        /// </summary>
        public virtual PoolableList<Effect> CreateEffectsForAttackingInLane(int sourceCardId, int laneId, int damage)
        {
            Entity sourceCard = Entities.GetEntityById(sourceCardId);
            var attackData = new AttackData(damage);
            return CreateEffectsForAttackingInLane(sourceCard, laneId, attackData);
        }

        private PoolableList<Effect> CreateEffectsForAttackingInLane(Entity sourceCard, int laneId, AttackData damage)
        {
            PoolableList<Effect> result = InstanceManager.Acquire<PoolableList<Effect>>(true);
            Lane lane = Entities.GetComponentByEntityId<Lane>(laneId);
            // A lane id with no Lane component gives an empty list.
            if (lane == null)
            {
                return result;
            }

            int playerId = EntityUtils.GetOwnerId(sourceCard);
            List<Entity> opponents = FindOpponents(playerId);

            // LaneCombatData is a struct, so the helpers below change only their own copies and
            // never this one.
            LaneCombatData combatData = new LaneCombatData {
                Fighter = sourceCard,
                Attack = damage,
                Lane = lane,
                LaneId = laneId
            };

            // A multishot fighter attacks its own lane and the lanes on either side. Other
            // fighters attack only their own lane.
            bool isMultishot = EntityUtils.IsType<Multishot>(sourceCard);
            if (isMultishot)
            {
                AddMultishotEffects(combatData, opponents, result);
            }
            else
            {
                AddDamageEffects(combatData, opponents, result);
            }

            // Splash runs after the main attack. Its damage replaces Attack on this local copy
            // only, after the main effects already took their value. It is built from a plain
            // amount, so it never carries the override tag.
            bool isSplashDamage = EntityUtils.IsType<SplashDamage>(sourceCard);
            if (isSplashDamage)
            {
                SplashDamage splash = sourceCard.GetComponent<SplashDamage>();
	            combatData.Attack = new AttackData(splash.DamageAmount);
                AddSplashDamageEffects(sourceCard, combatData, result);
            }

            return result;
        }

        /// <summary>
        /// Attacks left, own and right lanes in that order, swapping the lane in a struct copy. For
        /// example, a fighter in a middle lane facing one opponent gets three passes, while an edge
        /// lane gets two because the missing neighbour is skipped.
        /// </summary>
        void AddMultishotEffects(LaneCombatData combatData, List<Entity> opponents, ICollection<Effect> effectList)
        {
            Entity leftLaneEntity = LaneFinder.FindLeftLane(combatData.Lane.CombatOrderIndex);
            if (leftLaneEntity != null)
            {
                LaneCombatData multishotCombatData = combatData;
                multishotCombatData.Lane = leftLaneEntity.GetComponent<Lane>();
                multishotCombatData.LaneId = leftLaneEntity.Id;
                AddDamageEffects(multishotCombatData, opponents, effectList);
            }

            AddDamageEffects(combatData, opponents, effectList);

            Entity rightLaneEntity = LaneFinder.FindRightLane(combatData.Lane.CombatOrderIndex);
            if (rightLaneEntity != null)
            {
                LaneCombatData multishotCombatData = combatData;
                multishotCombatData.Lane = rightLaneEntity.GetComponent<Lane>();
                multishotCombatData.LaneId = rightLaneEntity.Id;
                AddDamageEffects(multishotCombatData, opponents, effectList);
            }
        }

        /// <summary>
        /// Splash hits at most one fighter per adjacent lane: the first one listed for any player
        /// other than the source's owner. It does not check whether that fighter is attackable,
        /// never damages the player, and shows no particle effect. LaneId stays the source's own
        /// lane.
        /// </summary>
        void AddSplashDamageEffects(Entity sourceCard, LaneCombatData combatData, ICollection<Effect> effectList)
        {
            Entity leftLaneEntity = LaneFinder.FindLeftLane(combatData.Lane.CombatOrderIndex);
            if (leftLaneEntity != null)
            {
                IList<int> fighters = leftLaneEntity.GetComponent<Lane>().GetFightersNotForPlayer(
                    EntityUtils.GetOwnerId(sourceCard));
	            if (fighters.Count > 0)
	            {
		            var damageData = new DamageData
		            {
			            SourceId = combatData.Fighter.Id,
			            TargetId = fighters[0],
			            LaneId = combatData.LaneId,
			            Attack = combatData.Attack,
		            };
		            CreateAndAddDamageEffect(damageData, effectList, false);
	            }
            }

			Entity rightLaneEntity = LaneFinder.FindRightLane(combatData.Lane.CombatOrderIndex);
			if (rightLaneEntity != null)
			{
				IList<int> fighters = rightLaneEntity.GetComponent<Lane>().GetFightersNotForPlayer(
					EntityUtils.GetOwnerId(sourceCard));
				if (fighters.Count > 0)
				{
					var damageData = new DamageData
					{
						SourceId = combatData.Fighter.Id,
						TargetId = fighters[0],
						LaneId = combatData.LaneId,
						Attack = combatData.Attack,
					};
					CreateAndAddDamageEffect(damageData, effectList, false);
				}
			}
		}

        /// <summary>
        /// Runs one attack pass per opponent, setting OpponentPlayerId on a fresh copy.
        /// GetOpponentFighters and ToDamageData both depend on that field.
        /// </summary>
        void AddDamageEffects(LaneCombatData combatData, IEnumerable<Entity> opponents, ICollection<Effect> effectList)
        {
            foreach (Entity opponent in opponents)
            {
                LaneCombatData opponentCombatData = combatData;
                opponentCombatData.OpponentPlayerId = opponent.Id;
                AddDamageEffects(opponentCombatData, effectList);
            }
        }

        void AddDamageEffects(LaneCombatData combatData, ICollection<Effect> effectList)
        {
            // Strikethrough is checked on the fighter entity, not on the lane or the opponent.
            if (EntityUtils.HasGrantableAbility<Strikethrough>(combatData.Fighter))
            {
                AddDamageEffectsForAllOpponents(combatData, effectList);
                return;
            }
            AddDamageEffectsForSingleOpponent(combatData, effectList);
        }

        /// <summary>
        /// Without strikethrough there is exactly one target per opponent: the front fighter if it
        /// is attackable, otherwise the opponent player.
        /// </summary>
        void AddDamageEffectsForSingleOpponent(LaneCombatData combatData, ICollection<Effect> effectList)
        {
            int attackableOpponent = TargetableFighterChecker.GetFirstAttackableOpponent(combatData);

			DamageData damageData = combatData.ToDamageData();
            damageData.TargetId = attackableOpponent;
            CreateAndAddDamageEffect(damageData, effectList);
        }

        /// <summary>
        /// Strikethrough damages each attackable fighter of the opponent in this lane. Fighters
        /// that fail the check are skipped, not replaced.
        /// </summary>
        void AddDamageEffectsForAllOpponents(LaneCombatData combatData, ICollection<Effect> effectList)
        {
            var opponentFighters = combatData.GetOpponentFighters();
            if (opponentFighters != null)
            {
                foreach (int opponentFighterId in opponentFighters)
                {
                    if (TargetableFighterChecker.IsAttackableFighter(opponentFighterId))
                    {
                        CreateAndAddDamageEffectForFighter(opponentFighterId, combatData, effectList);
                    }
                }
            }

            // Always damage the player.
            CreateAndAddDamageEffect(combatData.ToDamageData(), effectList);
        }

        void CreateAndAddDamageEffectForFighter(int opponentFighterId, LaneCombatData combatData, ICollection<Effect> effectList)
        {
            var damageData = new DamageData
            {
                SourceId = combatData.Fighter.Id, 
                TargetId = opponentFighterId, 
                LaneId = combatData.LaneId,
                Attack = combatData.Attack,
            };
            CreateAndAddDamageEffect(damageData, effectList); 
		}

        /// <summary>
        /// The pooled query goes back to the pool right after use. The returned list of opponents
        /// is a plain List and is not pooled.
        /// </summary>
        private List<Entity> FindOpponents(int playerId)
        {
            OpponentQuery allOpponents = InstanceManager.Acquire<OpponentQuery>(true);
            allOpponents.SourcePlayerId = playerId;
            var opponents = Finder.FindEntities(allOpponents);
            InstanceManager.Return(allOpponents);
            return opponents;
        }

        /// <summary>
        /// Copies the damage amount and adds the AttackOverride tag when the attack came from an
        /// overriding stat. Only the splash path passes false for the particle flag.
        /// </summary>
        void CreateAndAddDamageEffect(DamageData damageData, ICollection<Effect> effects, bool showParticleEffect = true)
        {
            DamageEffect effect = InstanceManager.Acquire<DamageEffect>(true);
            effect.SourceId = damageData.SourceId;
            effect.DamageAmount = damageData.Attack.DamageAmount;
            if (damageData.Attack.IsOverriden)
            {
                effect.Tags.Add(EffectTagType.AttackOverride);
            }

            effect.TargetId = damageData.TargetId;
            effect.LaneId = damageData.LaneId;
            effect.ShowParticleEffect = showParticleEffect;
			effects.Add(effect);
        }

        /// <summary>
        /// The unslow effect targets the fighter itself and has no source set.
        /// </summary>
        void CreateAndAddUnslowEffect(int targetId, ICollection<Effect> effects)
        {
            var effect = InstanceManager.Acquire<UnslowEffect>(true);
            effect.TargetId = targetId;
            effects.Add(effect);
        }
    }

    /// <summary>
    /// Carries a damage amount and whether it was read from an overriding stat. Only
    /// AttackValueProvider's override path sets IsOverriden to true.
    /// </summary>
    public struct AttackData
    {
        public readonly int DamageAmount;
        public readonly bool IsOverriden;

        public AttackData(int damageAmount)
        {
            DamageAmount = damageAmount;
            IsOverriden = false;
        }

        public AttackData(int damageAmount, bool isOverriden)
        {
            DamageAmount = damageAmount;
            IsOverriden = isOverriden;
        }

        public bool WillDoDamage()
        {
	        // Zero or negative amounts deal no damage, which stops the attack in
	        // CreateEffectsForFighterInLane.
	        return DamageAmount > 0;
        }
    }

    /// <summary>
    /// Per-attack context passed by value. Copies are changed freely for multishot lanes and
    /// per-opponent passes without affecting the caller. OpponentPlayerId defaults to 0 until it is
    /// set for an opponent.
    /// </summary>
    public struct LaneCombatData
    {
	    public Entity Fighter;
		public int OpponentPlayerId;
        public Lane Lane;
        public int LaneId;
        public AttackData Attack;

        public IEnumerable<int> GetOpponentFighters()
        {
            return Lane.GetFightersForPlayer(OpponentPlayerId);
        }

        /// <summary>
        /// The default target is the opponent player, and callers overwrite TargetId when they hit
        /// a fighter instead.
        /// </summary>
        public DamageData ToDamageData()
        {
            return new DamageData
            {
                SourceId = Fighter.Id, 
                TargetId = OpponentPlayerId, 
                LaneId = LaneId, 
                Attack = Attack
            };
        }
    }
}
