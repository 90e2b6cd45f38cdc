/*
 * Scene component for trying out pack previews without the injection framework. On Awake it parses
 * pack data from a text asset and makes one button per pack definition. Choosing a pack builds a
 * generator and a screen controller by hand, using a new inventory, generates the presentation for
 * that one pack, fills the preview screen, and hides the button list.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using BravoNor.Game;
using BravoNor.UI;
using BravoNor.Utilities;
using BravoNor.Inventory;
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.CardInspection;
using BravoNor.DeckEditor;

namespace BravoNor.Store
{
    public class PackPreviewTestController : MonoBehaviour
    {
        public PackPreviewScreenView PackPreviewScreen;
        public GameObject PackButtonTemplate;
        public GameObject PackButtonScroller;

        [Header("Data")]
        public ResourceListAsset HeroList;
        public TextAsset PackList;
        public TestControllerCardResourceProvider CardResourceProvider;


        private PackDataModel PackDataModel;
        private PackPreviewPresentation PackPreviewPresentation;
        private PackPreviewScreenController PackPreviewScreenController;

        public void Awake()
        {
            PackDataCollection packCollection = new PackDataCollection();
            // The data model is created and populated here, so the generator's check that pack
            // data exists passes later.
            packCollection.SetPackData(PackList.text);

            PackDataModel = new PackDataModel();
            PackDataModel.SetPackDataCollection(packCollection);

            var packCatalog = packCollection.GetCatalog();
            var allPacks = packCatalog.GetAllPackDefinitions();
            foreach (var packIdToDefinition in allPacks)
            {
                var objInstance = Instantiate(PackButtonTemplate);
                var textLbl = objInstance.GetComponentInChildren<TextMeshProUGUI>();
                textLbl.text = packIdToDefinition.Key;

                var packButton = objInstance.GetComponentInChildren<HeroesButton>();
                // Copying the key into a local gives each button delegate its own pack ID.
                var capturedPackId = packIdToDefinition.Key;
                packButton.TapSignal.AddListener(delegate { HandlePackSelected(capturedPackId); });

                objInstance.transform.SetParent(PackButtonScroller.transform, false);
            }

            // The template is hidden only after every clone is made, so the clones keep their
            // active state.
            PackButtonTemplate.gameObject.SetActive(false);
        }

        private void HandlePackSelected(string packId)
        {
            // A new holder with a fresh PlayerInventory is created on each selection, so the
            // inventory check runs against that inventory rather than a real player's.
            PlayerInventoryHolderImpl inventoryHolder = new PlayerInventoryHolderImpl
            {
                ChannelLogger = new NullLogger()
            };
            inventoryHolder.SetLocalPlayerInventory(new PlayerInventory());

            // The dependencies are assigned through their public setters, standing in for what the
            // injector provides in the game.
            var generator = new PackPreviewPresentationGenerator()
            {
                CardDataProvider = CardResourceProvider.GetCardDataProvider(),
                PackDataModel = PackDataModel,            
                ICardDataProvider = new HeroesEditorCardDataProvider()
                {
                    CardDataProvider = CardResourceProvider.GetCardDataProvider()
                },
                PlayerInventoryHolder = inventoryHolder
            };


            PackPreviewPresentation = generator.GeneratePresentation(new List<string>() {packId});

            // No AutoGUISoundEventGenerator is set, so the controller's null check skips adding
            // sound handlers.
            PackPreviewScreenController = new PackPreviewScreenController()
            {
                CardCounts = new CardScreenCardCountHolder(),
                CardDataProvider = CardResourceProvider.GetCardDataProvider(),
                ResourceLoader = CardResourceProvider.GetCardSpriteResourceLoader(),
                LocalizationMapper = new LocalizationMapper(),
                ShowCardInspectionOverlaySignal = new ShowCardInspectionOverlaySignal()
            };

            PackPreviewScreenController.Setup(PackPreviewScreen, PackPreviewPresentation);
            // The empty callback is enough here, because filling the view happens inside
            // LoadResources before the callback runs.
            PackPreviewScreenController.LoadResources(delegate { });
            // Hiding the scroller leaves one preview per run.
            PackButtonScroller.SetActive(false);
        }
    }
}
