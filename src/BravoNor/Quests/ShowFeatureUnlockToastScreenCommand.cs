/*
 * Shows a feature-unlock toast. The command first lets the decider's setter fill the message key
 * and image name from the toast id, then translates the message and points the screen at the
 * prefab named in the arguments. It then either overlays or replaces the current screen. When the
 * prefab is instantiated, the screen writes the text and a sprite from the FeatureUnlocked image
 * folder into any FeatureUnlockToastScreenView on it.
 */
using BravoNor.Application;
using BravoNor.Utilities;
using BravoNor.Common;
using BravoNor.Social;

namespace BravoNor.Quests
{
    public class ShowFeatureUnlockToastScreenSignal : strange.extensions.signal.impl.Signal<ToastArguments>
    {
        
    }

    public class FeatureUnlockToastLoadableScreen : PrefabListLoadableScreen
    {
        public string ToastMessage;
        public string ToastImageName;

        protected override void PrefabInstantiated(string prefabPath, UnityEngine.GameObject instantiatedObject)
        {
            FeatureUnlockToastScreenView featureUnlockToastScreen;
            featureUnlockToastScreen = instantiatedObject.GetComponent<FeatureUnlockToastScreenView>();
            // Prefabs without a FeatureUnlockToastScreenView are left untouched.
            if (featureUnlockToastScreen != null)
            {
                featureUnlockToastScreen.MessageText.text = ToastMessage;
                // ToastImageName is formatted into Images/FeatureUnlocked/{name} and loaded as a
                // Sprite.
                featureUnlockToastScreen.ToastImage.sprite = Loader.LoadResource<UnityEngine.Sprite>(string.Format("Images/FeatureUnlocked/{0}", ToastImageName));
            }
        }
    }

    public class ToastArguments
    {
        public string Id; 
        public string Message; 
        public string ImageName;
        public string PrefabName;
        public bool PushScreenInsteadOfReplace;
        public ToastIdSource Source;
    }

    public class ShowFeatureUnlockToastScreenCommand : HeroesCommand
    {

        [Inject]
        public ToastArguments ToastArgs { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public FeatureUnlockToastLoadableScreen Screen { private get; set; }
        [Inject]
        public ToastMessageAndImageNameDecider MessageSourceDecider { private get; set; }
        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        public override void Execute()
        {
            // This must run first: it overwrites ToastArgs.Message and ImageName, which the next
            // two lines read.
            SetMessageAndImageNameById(ToastArgs);

            Screen.ToastMessage = LocalizationMapper.TranslateString(ToastArgs.Message);
            Screen.ToastImageName = ToastArgs.ImageName;
            SetPrefabArguments(ToastArgs.PrefabName);

            Screen.ScreenConfig = new ScreenConfig { UseFade = true };
            // PushScreenInsteadOfReplace true keeps the current screen under the toast; false
            // replaces it.
            if (ToastArgs.PushScreenInsteadOfReplace == true)
            {
                ScreenLoader.OverlayScreenAsync(Screen); 
            }
            else
            {
                ScreenLoader.ReplaceScreenAsync(Screen);
            }
        }

        private void SetPrefabArguments(string screen)
        {
            Screen.Name = screen;
            // A PrefabName X becomes the path Prefabs/UI/X and is also used as the screen's name.
            Screen.PrefabPaths.Add(string.Format("Prefabs/UI/{0}", screen));
        }

        private void SetMessageAndImageNameById(ToastArguments args)
        {
            ToastArgumentSetter setter = MessageSourceDecider.Decide(args);
            setter.Set(args);
        }
    }
}
