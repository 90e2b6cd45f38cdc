/*
 * Runs the hero introduction when its game-event trigger fires. The factory resolves a processor
 * from the injection binder, then gives it the config and a trigger built from the config's
 * trigger settings. ProcessesType reports whether the trigger is interested in a record type.
 * ProcessRecord asks the trigger whether to fire. If it does, the processor queues an action that
 * dispatches HideWithHeroSignal with false, the hero intros in LocalPlayerFirst order and the
 * hero-health tutorial, and then tells the trigger it fired.
 */
using BravoNor.Core.Data;
using strange.extensions.injector.api;
using BravoNor.Engine;
using System;

namespace BravoNor.Game
{
    public class HeroIntroductionRecordProcessor : RecordProcessor
    {
        public HeroIntroductionConfig Config;
        public GameEventTrigger Trigger;

        [Inject]
        public EffectAnimationFactory AnimFactory { private get; set; }

        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }

        [Inject]
        public MakeIntros IntroMaker { private get; set; }

        [Inject]
        public HideWithHeroSignal HideWithHeroSignal { private get; set; }

        public void ProcessRecord(Record record)
        {
            if (Trigger.ShouldTrigger(record))
            {
                AddAnimation();
                // HandleWasTriggered is called only after ShouldTrigger accepted the record and
                // the animations were queued.
                Trigger.HandleWasTriggered();
            }
        }

        private void AddAnimation()
        {
            ExecuteActionEffectAnimation hideWithHeroOrRevealAnim = AnimFactory.CreateEffectAnimation<ExecuteActionEffectAnimation>();
            // Queued ahead of the intros and the tutorial, so the hide-with-hero dispatch comes
            // first in queue order.
            hideWithHeroOrRevealAnim.Action = DispatchHiddenWithHeroOReveal;
            AnimationQueue.AddAnimation(hideWithHeroOrRevealAnim);

            IntroMaker.MakeIntros(IntroOrder.LocalPlayerFirst);

            EffectAnimation anim = HeroHealthAnimationFactory.CreateAnimation(AnimFactory);
            AnimationQueue.AddAnimation(anim);
        }

        public bool ProcessesType(RecordType type)
        {
            return Trigger.IsInterestedInThis(type);
        }

        private void DispatchHiddenWithHeroOReveal()
        {
            HideWithHeroSignal.Dispatch(false);
        }
    }

    public class HeroIntroductionRecordProcessorFactory : GameEventRecordProcessorFactory
    {
        [Inject]
        public IInjectionBinder Binder { private get; set; }

        [Inject]
        public GameEventTriggerFactory TriggerFactory { private get; set; }

        public RecordProcessor CreateProcessor(GameEventConfig config)
        {
            HeroIntroductionRecordProcessor processor = Binder.GetInstance<HeroIntroductionRecordProcessor>();
            // The cast throws InvalidCastException if the factory is given a config of any other
            // type.
            processor.Config = (HeroIntroductionConfig)config;
            processor.Trigger = TriggerFactory.CreateTrigger(config.GetTriggerConfig());
            return processor;
        }
    }
}
