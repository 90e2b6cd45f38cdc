/*
 * A loadable screen request carrying superpower stack data. When its prefab is instantiated, it
 * finds the SuperpowerStackView there and initializes it with the data and the injected providers.
 */
using BravoNor.Application;
using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Utilities;
using UnityEngine;


namespace BravoNor.UI
{
    public class SuperpowerStackScreenRequest : PrefabListLoadableScreen
    {
        public SuperpowerStackViewData Data;

        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }
        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }
        [Inject]
        public KeywordAbilityInfoProvider KeywordAbilityInfoProvider { private get; set; }
        [Inject]
        public GameObjectInstantiator GameObjectInstantiator { private get; set; }

        protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
        {
            var screen = instantiatedObject.GetComponent<SuperpowerStackView>();
            screen.InitializeView(Data, KeywordAbilityInfoProvider, GameObjectInstantiator, CardDataProvider);
            // Localized strings are set only after InitializeView has received the data. The
            // prefab must carry a SuperpowerStackView, since GetComponent returns null otherwise.
            screen.InitializeLocStrings(LocalizationMapper, CardDataProvider);
        }
    }
}
