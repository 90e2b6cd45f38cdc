/*
 * Three adapters expose a trigger component's fields through TutorialTrigger and differ only in
 * ShouldTrigger. The feature unlock adapter asks FeatureUnlockUtils whether the configured quest
 * is completed, the tag adapter needs the trigger tag above zero, and the not-seen adapter always
 * returns true, leaving seen limits and view counts to TutorialManager. The getters read the held
 * component on every call, so they return its current field values, not values taken at
 * construction.
 */
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.Quests;

namespace BravoNor.Tutorial
{

    public class TutorialOnFuqTriggerAdapter : TutorialTrigger
    {

        private readonly TutorialOnFuqTriggerComponent Component;
        private readonly FeatureUnlockUtils FeatureUnlockUtils;

        public TutorialOnFuqTriggerAdapter(TutorialOnFuqTriggerComponent component, FeatureUnlockUtils featureUnlockUtils)
        {
            Component = component;
            FeatureUnlockUtils = featureUnlockUtils;
        }


        public virtual bool ShouldTrigger()
        {
            // Delegates entirely to FeatureUnlockUtils with the quest ID from the component.
            return FeatureUnlockUtils.IsFeatureUnlockQuestCompleted(Component.FeatureUnlockQuestId);
        }

        public int GetTriggerCount()
        {
            return Component.TriggerCount;
        }

        public string GetTutorialViewPath()
        {
            return Component.TutorialViewPath;
        }

        public UserTag GetTutorialTag()
        {
            return Component.TutorialTag;
        }

        public TutorialSeenLimit GetSeenLimit()
        {
            return Component.SeenLimit;
        }
    }

    public class TutorialOnTagTriggerAdapter : TutorialTrigger
    {
        private readonly TutorialOnTagTriggerComponent Component;
        private readonly UserService UserService;


        public TutorialOnTagTriggerAdapter(TutorialOnTagTriggerComponent component, UserService userService)
        {
            Component = component;
            UserService = userService;
        }

        public virtual bool ShouldTrigger()
        {
            // A tag value of 0 or below blocks the tutorial; for example, an unset tag that reads
            // 0 gives false.
            return UserService.GetTagValue(Component.TriggerTag) > 0;
        }

        public int GetTriggerCount()
        {
            return Component.TriggerCount;
        }

        public string GetTutorialViewPath()
        {
            return Component.TutorialViewPath;
        }

        public UserTag GetTutorialTag()
        {
            return Component.TutorialTag;
        }

        public TutorialSeenLimit GetSeenLimit()
        {
            return Component.SeenLimit;
        }
    }

    public class TutorialOnNotSeenTriggerAdapter : TutorialTrigger
    {
        private readonly TutorialOnNotSeenTriggerComponent Component;

        public TutorialOnNotSeenTriggerAdapter(TutorialOnNotSeenTriggerComponent component)
        {
            Component = component;
        }

        public virtual bool ShouldTrigger()
        {
            // No condition of its own, so only the seen limit, view count and PvP check in
            // TutorialManager gate this tutorial.
            return true;
        }

        public int GetTriggerCount()
        {
            return Component.TriggerCount;
        }

        public string GetTutorialViewPath()
        {
            return Component.TutorialViewPath;
        }

        public UserTag GetTutorialTag()
        {
            return Component.TutorialTag;
        }

        public TutorialSeenLimit GetSeenLimit()
        {
            return Component.SeenLimit;
        }
    }

}
