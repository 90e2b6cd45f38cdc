
/*
 * Chooses how a feature-unlock toast gets its message and image: the decider always returns the
 * one injected setter, which fills both from FeatureUnlockUtils by toast id.
 */
namespace BravoNor.Quests
{
    public class ToastMessageAndImageNameDecider
    {
        [Inject]
        public FeatureUnlockToastArgumentSetter FeatureUnlockSetter { private get; set; }

        /// <summary>
        /// The arguments are not consulted.
        /// </summary>
        public ToastArgumentSetter Decide(ToastArguments args)
        {
            return FeatureUnlockSetter;
        }
    }

    public class FeatureUnlockToastArgumentSetter : ToastArgumentSetter
    {
        [Inject]
        public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }

        public void Set(ToastArguments args)
        {
            FeatureUnlockUtils.GetToastMessageAndImage(args.Id, out args.Message, out args.ImageName);
        }
    }
}
