/*
 * The loadable screen subclass passes its CardIds to the CardRewardChoiceView found on an
 * instantiated prefab. The command fills the injected screen with the injected card ids, a name,
 * the prefab path and a fade config. It then replaces the current screen asynchronously.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.GameOver
{
    public class CardRewardChoiceLoadableScreen : PrefabListLoadableScreen
    {
        public List<int> CardIds;

        protected override void PrefabInstantiated(string prefabPath, UnityEngine.GameObject instantiatedObject)
        {
            var view = instantiatedObject.GetComponent<CardRewardChoiceView>();
            // Prefabs without a CardRewardChoiceView are skipped, so only the view-bearing prefab
            // receives the ids.
            if (view != null)
            {
                view.SetRewardOptionsIds(CardIds);
            }
        }
    }

    public class ShowCardRewardChoiceScreenCommand : HeroesCommand
    {
        [Inject] public List<int> CardIds { private get; set; }
        [Inject] public ScreenLoader ScreenLoader { private get; set; }
        [Inject] public CardRewardChoiceLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            Screen.CardIds = CardIds;
            Screen.Name = "CardRewardChoiceScreen";
            Screen.PrefabPaths.Add("Prefabs/UI/CardRewardChoiceScreen");
            Screen.ScreenConfig = new ScreenConfig()
                {
                    UseFade = true,
                };

            ScreenLoader.ReplaceScreenAsync(Screen);
        }
    }
}
