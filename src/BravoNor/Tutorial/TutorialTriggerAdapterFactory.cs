/*
 * Wraps trigger components in TutorialTrigger adapters and supplies each adapter kind with the
 * service it needs. GetAdapter matches the exact runtime type, so a subclass of one of the three
 * component types, like any other type, is logged and yields null. GetAdpaterList drops those
 * nulls and keeps the component order.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Identity;
using BravoNor.Quests;

namespace BravoNor.Tutorial
{
    public class TutorialTriggerAdapterFactory
    {
        [Inject] public UserService UserService { private get; set; }
        [Inject] public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }
        [Inject] public ChannelLogger ChannelLogger { private get; set; }

        public TutorialTrigger GetAdapter(TutorialTriggerComponent triggerComponent)
        {
            // An exact type comparison rather than is, so derived component classes fall through
            // to the error path.
            if (triggerComponent.GetType() == typeof(TutorialOnFuqTriggerComponent))
                return new TutorialOnFuqTriggerAdapter((TutorialOnFuqTriggerComponent)triggerComponent, FeatureUnlockUtils);

            if (triggerComponent.GetType() == typeof(TutorialOnTagTriggerComponent))
                return new TutorialOnTagTriggerAdapter((TutorialOnTagTriggerComponent)triggerComponent, UserService);

            if (triggerComponent.GetType() == typeof(TutorialOnNotSeenTriggerComponent))
                return new TutorialOnNotSeenTriggerAdapter((TutorialOnNotSeenTriggerComponent) triggerComponent);

            // The plain TutorialTriggerComponent base type also reaches this line and gets no
            // adapter.
            ChannelLogger.LogError("SCREEN_LOADER", "Could not create adapter for type " + triggerComponent.GetType());
            return null;
        }

        /// <summary>
        /// An empty array gives an empty list; components without an adapter are skipped, so the
        /// result can be shorter than the input.
        /// </summary>
        public List<TutorialTrigger> GetAdpaterList(TutorialTriggerComponent[] triggerComponents)
        {
            var triggerList = new List<TutorialTrigger>();

            foreach (var component in triggerComponents)
            {
                var trigger = GetAdapter(component);
                if(trigger != null)
                    triggerList.Add(trigger);
            }

            return triggerList;
        }

    }
}
