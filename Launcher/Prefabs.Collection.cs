using BravoNor.CollectionScreen;
using BravoNor.Common;
using BravoNor.DeckEditor;
using BravoNor.Store;
using BravoNor.UI;
using UnityEngine;

namespace BravoNor.Launcher
{
    // The collection screen, the deck editor, the recycle-extra-cards screen, the store and its
    // pack preview.
    public static partial class Prefabs
    {
        static partial void DeclareCollection()
        {
            // The collection's deck editor (the collection screen's Inspector names it): the
            // collection's view and its panel, with the columns its cards lie in, the parts it
            // makes its rows of, and groups that show the cards a search finds.
            EngineLoop.PrefabContents["Prefabs/UI/CollectionDeckEditor"] = editor =>
            {
                var panel = editor.AddComponent<CollectionScreenCollectionPanelView>();
                panel.Columns = 4;
                panel.HeaderPrefab = UiPart<CardCollectionHeaderView>(editor, "Header");
                panel.SubHeaderPrefab = UiPart<CardCollectionHeaderView>(editor, "SubHeader");
                panel.HeroSelectionPanelPrefab = panel.HeroSelectionWithLevelPanelPrefab = UiPart<DeckHeaderHeroSelectionPanelView>(editor, "HeroSelectionPanel");
                panel.SellAllExcessCardsWidgetHolder = UiPart<CollectionScreenSellAllExcessCardsWidgetView>(editor, "SellAllExcessCards");
                panel.HeroShardGroupPrefab = UiPart<CardCollectionHeroShardGroupView>(editor, "HeroShardGroup");
                panel.HeroShardGroupPrefab.GetComponent<FancyPanelView>().Columns = 3;
                var view = editor.AddComponent<CollectionScreenView>();
                view.CardScreenPanelManager = panel;
                view.CollectionGroupConfig = new CardScreenView.DeckEditorGroupConfig { ShowOnlyFilteredCards = true };
                view.UnownedGroupConfig = new CardScreenView.DeckEditorGroupConfig { ShowOnlyFilteredCards = true };
            };
            // The collection screen: the deck editor's view, naming the collection's deck editor.
            EngineLoop.PrefabContents["Prefabs/UI/CollectionScreen"] = prefab =>
                prefab.AddComponent<DeckEditorInstantiatingView>().DeckEditorPrefab = Resources.Load<GameObject>("Prefabs/UI/CollectionDeckEditor").GetComponent<CollectionScreenView>();
            // The deck editor for a player's deck: its view and its panel, the deck above the
            // collection, with the columns its cards lie in, the header it makes its rows of, and
            // the deck panel's empty-deck message and finish-for-me button.
            EngineLoop.PrefabContents["Prefabs/UI/DeckEditor"] = editor =>
            {
                var panel = editor.AddComponent<DeckAndCollectionView>();
                panel.Columns = 4;
                panel.HeaderPrefab = UiPart<CardCollectionHeaderView>(editor, "Header");
                panel.EmptyDeckMessageHolder = UiPart<RectTransform>(editor, "EmptyDeckMessage").gameObject;
                panel.FinishForMeButtonHolder = UiPart<RectTransform>(editor, "FinishForMe").gameObject;
                editor.AddComponent<DeckEditorView>().CardScreenPanelManager = panel;
            };
            // The deck editor screen: the deck editor's view, naming the player's deck editor.
            EngineLoop.PrefabContents["Prefabs/UI/DeckEditorScreen"] = prefab =>
                prefab.AddComponent<DeckEditorInstantiatingView>().DeckEditorPrefab = Resources.Load<GameObject>("Prefabs/UI/DeckEditor").GetComponent<DeckEditorView>();
            // The recycle-extra-cards screen holds its view.
            EngineLoop.PrefabContents["Prefabs/UI/RecycleExtraCardsScreen"] = prefab => prefab.AddComponent<RecycleExtraCardsScreenView>();
            // The pack preview (the pack preview screen's Inspector names it): its view and its
            // panel, with the columns its cards lie in and the header and hero group it makes each
            // group's rows of.
            EngineLoop.PrefabContents["Prefabs/UI/PackPreview"] = preview =>
            {
                var panel = preview.AddComponent<PackPreviewPanelView>();
                panel.Columns = 4;
                panel.PackPreviewHeaderPrefab = UiPart<PackPreviewHeaderView>(preview, "PackPreviewHeader");
                panel.HeroGroupPrefab = UiPart<CardCollectionHeroGroupView>(preview, "HeroGroup");
                preview.AddComponent<PackPreviewScreenView>().CardScreenPanelManager = panel;
            };
            // The pack preview screen: its view, naming the pack preview and the point it is put
            // under, and its slide-in and slide-out animation.
            EngineLoop.PrefabContents["Prefabs/UI/PackPreviewScreen"] = prefab =>
            {
                var view = prefab.AddComponent<PackPreviewScreen>();
                view.PackPreviewScreenPrefab = Resources.Load<GameObject>("Prefabs/UI/PackPreview").GetComponent<PackPreviewScreenView>();
                view.PackPreviewAttachPoint = UiPart<RectTransform>(prefab, "PackPreviewAttachPoint");
                view.EntranceAnimation = SlidingScreen(prefab);
            };
            // The store: its view with its three tab buttons.
            EngineLoop.PrefabContents["Prefabs/UI/Store/PersistentStore"] = prefab =>
            {
                var view = prefab.AddComponent<PersistentStoreView>();
                view.PacksTab = Child<UnityEngine.UI.Button>(prefab, "PacksTab");
                view.GemsTab = Child<UnityEngine.UI.Button>(prefab, "GemsTab");
                view.FeaturedTab = Child<UnityEngine.UI.Button>(prefab, "FeaturedTab");
            };
        }

        // An animated screen's slide-in and slide-out: its animator, the listener of its states, and
        // its controller's part: the slide-out, once triggered, leaves its state.
        private static GenericAnimatedScreenView SlidingScreen(GameObject prefab)
        {
            var animation = prefab.AddComponent<GenericAnimatedScreenView>();
            animation.Animator = prefab.AddComponent<Animator>();
            animation.StateMachineBehaviourListener = prefab.AddComponent<StateMachineBehaviourListener>();
            prefab.AddComponent<TriggeredAnimation>().Leaving(animation.SlideOutAnimTrigger, animation.SlideOutStateName);
            return animation;
        }
    }
}
