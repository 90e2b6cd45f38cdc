/*
 * Actions move one way, from the pending list to the executed list, when ExecuteAllCommandsOfType
 * runs those matching an event or ExecuteRemainingCommands runs the rest. Update advances the
 * child queue and rechecks completion, so completion is noticed only there or in
 * ExecuteRemainingCommands. Completion needs ExecuteRemainingCommands to have been called, nothing
 * pending, and every child animation completed or cancelled; then each executed action's HandleEnd
 * runs in execution order and the signal fires, at most once.
 */
using System.Collections.Generic;
using BravoNor.Common;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    /// <summary>
    /// Holds the actions of a timeline animation until their animation event fires. Each action
    /// runs once; the animations it makes play in this container's own queue, and CompleteSignal
    /// is sent once every action has run and all of their animations are done.
    /// </summary>
    public class AnimationEventCommandContainer
    {
        public readonly Signal CompleteSignal = new Signal();

        private readonly List<AnimationEventAction> PendingCommands = new List<AnimationEventAction>();
        private readonly List<AnimationEventAction> ExecutedCommands = new List<AnimationEventAction>();
        private readonly List<EffectAnimation> ChildAnimations = new List<EffectAnimation>();
        private readonly EffectAnimationQueue ChildQueue;
        private bool AllCommandsExecuted;
        private bool IsCompleteSent;

        [Construct]
        public AnimationEventCommandContainer(SoundEventExecutor soundExecutor)
        {
            ChildQueue = new EffectAnimationQueue(soundExecutor);
        }

        public void AddCommand(AnimationEventAction command)
        {
            PendingCommands.Add(command);
        }

        public void AddAsFirstCommand(AnimationEventAction command)
        {
            PendingCommands.Insert(0, command);
        }

        public void ExecuteAllCommandsOfType(AnimationEventType eventType, int eventId)
        {
            // Loops over a copy because Execute removes from PendingCommands; enumerating the live
            // list while removing would throw.
            foreach (AnimationEventAction command in PendingCommands.ToArray())
            {
                if (command.EventData != null && command.EventData.EventType == eventType)
                {
                    Execute(command, command.CreateAnimationForEventId(eventId));
                }
            }
        }

        public void ExecuteRemainingCommands()
        {
            foreach (AnimationEventAction command in PendingCommands.ToArray())
            {
                Execute(command, command.CreateAnimationForRequiredEvent());
            }
            // Set only here, so event-matched runs alone never let the container complete, even
            // once nothing is pending.
            AllCommandsExecuted = true;
            CheckForCompletion();
        }

        public bool IsChildAnimationsComplete()
        {
            if (PendingCommands.Count > 0)
            {
                return false;
            }
            foreach (EffectAnimation animation in ChildAnimations)
            {
                // A cancelled animation counts as done, so cancelling cannot stall completion.
                if (!animation.IsCompleted() && !animation.IsCancelled)
                {
                    return false;
                }
            }
            return true;
        }

        public void Update()
        {
            ChildQueue.Update();
            CheckForCompletion();
        }

        private void Execute(AnimationEventAction command, EffectAnimation animation)
        {
            PendingCommands.Remove(command);
            ExecutedCommands.Add(command);
            if (animation != null)
            {
                ChildAnimations.Add(animation);
                ChildQueue.AddAnimation(animation);
            }
        }

        private void CheckForCompletion()
        {
            if (IsCompleteSent || !AllCommandsExecuted || !IsChildAnimationsComplete())
            {
                return;
            }
            // Set before HandleEnd and Dispatch, so an Update reached from a listener cannot send
            // completion a second time.
            IsCompleteSent = true;
            foreach (AnimationEventAction command in ExecutedCommands)
            {
                command.HandleEnd();
            }
            CompleteSignal.Dispatch();
        }
    }
}
