/*
 * Ordered effect queue built from three lists. Effects is the main queue, ResponseEffects holds
 * effects added to the current group, and GroupResponseEffects holds effects that run after the
 * current group ends. Every add stamps an EffectGroupId: AddGroup and AddAfterCurrentGroup take a
 * new id from NextGroupId, while AddToCurrentGroup reuses CurrentGroupId. The pending lists are
 * merged into Effects only during Shift, directly behind the head, so Peek cannot see them until
 * the head is removed.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Engine {

    public class EffectQueue : EffectCollection, DeepCopyable {

        public readonly List<Effect> Effects = new List<Effect>();
        public readonly List<Effect> ResponseEffects = new List<Effect>();
        public readonly List<Effect> GroupResponseEffects = new List<Effect>();

        public int CurrentGroupId = 0;
        public int NextGroupId = 0;

        /// <summary>
        /// All effects in one call share the new id. For example, with NextGroupId 3, AddGroup(a,
        /// b) tags both with 3 and leaves NextGroupId at 4.
        /// </summary>
        public virtual void AddGroup(params Effect[] effects) {
            PushEffectsToList(effects, Effects, NextGroupId);
            NextGroupId++;
        }

        public virtual void AddGroup(IEnumerable<Effect> effects) {
            PushEffectsToList(effects, Effects, NextGroupId);
            NextGroupId++;
        }

        public virtual void AddAfterCurrentGroup(params Effect[] effects) {
            PushEffectsToList(effects, GroupResponseEffects, NextGroupId);
            NextGroupId++;
        }

        public virtual void AddAfterCurrentGroup(IEnumerable<Effect> effects) {
            PushEffectsToList(effects, GroupResponseEffects, NextGroupId);
            NextGroupId++;
        }

        public virtual void AddToCurrentGroup(params Effect[] effects) {
            PushEffectsToList(effects, ResponseEffects, CurrentGroupId);
        }

        public virtual void AddToCurrentGroup(IEnumerable<Effect> effects) {
            PushEffectsToList(effects, ResponseEffects, CurrentGroupId);
        }

        /// <summary>
        /// Puts the effect at the very front under a new group id, ahead of the current head,
        /// without going through the pending lists.
        /// </summary>
        public void InterruptQueue(Effect effect) {
            effect.EffectGroupId = NextGroupId++;
            Effects.Insert(0, effect);
        }

        public virtual Effect Peek() {
            if (!HasNext()) {
                return null;
            }

            return Effects[0];
        }

        public virtual Effect Shift() {
            if (!HasNext()) {
                return null;
            }

            // Responses are inserted at index 1 first, and group responses then go to index 1 too,
            // so group responses land ahead of responses. Example: with Effects [h(1), x(2)] and
            // CurrentGroupId 1, adding response r gives [h, r, x]; h and r share group 1, so
            // GroupResponseEffects waits. With no responses, h and x differ, so the group
            // responses go between h and x.
            MergeResponseEffects();
            MergeGroupResponseEffects();
            return DoShift();
        }

        public virtual bool HasNext() {
            return Effects.Count > 0;
        }

        /// <summary>
        /// With one or zero effects left, any shift ends the current group.
        /// </summary>
        public virtual bool ShiftWillChangeGroup() {
            if (Effects.Count <= 1) {
                return true;
            }

            return Effects[0].EffectGroupId != Effects[1].EffectGroupId;
        }

        private void PushEffectsToList(IEnumerable<Effect> effects, IList<Effect> effectList, int groupId) {
            // A null list or a null element throws. Effects before a null element are already
            // added, and the throw skips the NextGroupId increment in the caller.
            if (effects == null) {
                throw new ArgumentNullException(nameof(effects));
            }

            foreach (Effect effect in effects) {
                PushEffectToList(effect, groupId, effectList);
            }
        }

        private void PushEffectToList(Effect effect, int groupId, IList<Effect> effectList) {
            if (effect == null) {
                throw new ArgumentNullException(nameof(effect));
            }

            effectList.Add(effect);

            effect.EffectGroupId = groupId;
        }

        // Merges the GroupResponseEffect list into the EffectLists, if we are about to get a new EffectGroup
        private void MergeGroupResponseEffects() {
            if (ShiftWillChangeGroup()) {
                Effects.InsertRange(1, GroupResponseEffects);
                GroupResponseEffects.Clear();
            }
        }

        private void MergeResponseEffects() {
            Effects.InsertRange(1, ResponseEffects);
            ResponseEffects.Clear();
        }

        private Effect DoShift() {
            Effect effect = Effects[0];

            Effects.RemoveAt(0);

            // When the queue empties, CurrentGroupId keeps its previous value.
            if (Effects.Count > 0) {
                CurrentGroupId = Effects[0].EffectGroupId;
            }

            return effect;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager) {
            // Reset returns this queue's current effects to the pool before copying, so references
            // to them must not be used afterward.
            Reset(instanceManager);

            EffectQueue sourceQueue = (EffectQueue) source;
            CurrentGroupId = sourceQueue.CurrentGroupId;
            NextGroupId = sourceQueue.NextGroupId;

            foreach (Effect effect in sourceQueue.Effects) {
                Effect copy = (Effect) instanceManager.Acquire(effect.GetType());
                copy.DeepCopyFrom(effect, instanceManager);
                Effects.Add(copy);
            }

            foreach (Effect effect in sourceQueue.ResponseEffects) {
                Effect copy = (Effect) instanceManager.Acquire(effect.GetType());
                copy.DeepCopyFrom(effect, instanceManager);
                ResponseEffects.Add(copy);
            }

            foreach (Effect effect in sourceQueue.GroupResponseEffects) {
                Effect copy = (Effect) instanceManager.Acquire(effect.GetType());
                copy.DeepCopyFrom(effect, instanceManager);
                GroupResponseEffects.Add(copy);
            }
        }

        /// <summary>
        /// Returns every held effect to the pool and sets both group counters to 0, so new group
        /// ids start from 0 again.
        /// </summary>
        public void Reset(InstanceManager instanceManager) {
            foreach (Effect effect in Effects) {
                instanceManager.Return(effect);
            }

            foreach (Effect effect in ResponseEffects) {
                instanceManager.Return(effect);
            }

            foreach (Effect effect in GroupResponseEffects) {
                instanceManager.Return(effect);
            }

            Effects.Clear();
            ResponseEffects.Clear();
            GroupResponseEffects.Clear();
            CurrentGroupId = 0;
            NextGroupId = 0;
        }

        /// <summary>
        /// HasNext looks only at Effects; this method also checks both pending lists.
        /// </summary>
        public bool IsEmpty() {
            return Effects.Count == 0 && ResponseEffects.Count == 0 && GroupResponseEffects.Count == 0;
        }

        public int GetCurrentGroupId() {
            return CurrentGroupId;
        }

        public int GetNextGroupId() {
            return NextGroupId;
        }
    }
}
