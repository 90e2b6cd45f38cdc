/*
 * Builds the display text for a card inspection panel from a card's data and its inspection data.
 * The name, flavour, creation-source line and types line are translated here. The short and long
 * descriptions are stored as localization keys, plus a flag saying whether the long description
 * has text.
 */
using System.Text;

using BravoNor.Core.Utilities;
using BravoNor.Game;
using BravoNor.Utilities;

namespace BravoNor.CardInspection
{
    public class CardInspectionPanelTextDataFactory
    {
        private const string TYPE_SEPARATOR = " ";

        private readonly LocalizationMapper LocalizationMapper;
        private readonly CardDataProvider CardDatProvider;

        public CardInspectionPanelTextDataFactory(LocalizationMapper localizationMapper, CardDataProvider cardDatProvider)
        {
            this.LocalizationMapper = localizationMapper;
            this.CardDatProvider = cardDatProvider;
        }

        public CardInspectionPanelTextData CreateFrom(CardData cardData, CardInspectionData inspectionData)
        {
            string assetId = cardData.PrefabName;

            CardInspectionPanelTextData textData = new CardInspectionPanelTextData();
            textData.Name = LocalizationMapper.TranslateString(CardTextConstants.GetName(assetId));
            textData.ShortDescriptionLocalizationKey = CardTextConstants.GetShortDescription(assetId);
            textData.LongDescriptionLocalizationKey = CardTextConstants.GetLongDescription(assetId);
            textData.FlavorText = GetFlavorText(assetId);
            textData.TypesText = BuildSubtypesAndTypesString(cardData);
            textData.CreationSourceText = GetCreationSourceText(inspectionData.CreationSourceId, cardData);
            // The long description key is stored untranslated, so this flag lets callers tell
            // whether it resolves to any text.
            textData.HasDescription = HasTextForKey(textData.LongDescriptionLocalizationKey);
            return textData;
        }

        /*
         * Request text for the creation source if we have one.
         */
        private string GetCreationSourceText(int creationSourceId, CardData cardData)
        {
            if (creationSourceId == -1)
            {
                return null;
            }

            CardData creator = CardDatProvider.GetCardData(creationSourceId);
            string key = CardTextConstants.GetHeraldText(creator.PrefabName, cardData.IsFighter);

            if(LocalizationMapper.HasKey(key))
            {
                return LocalizationMapper.TranslateString(key);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// A missing flavour key yields an empty string rather than null.
        /// </summary>
        private string GetFlavorText(string assetId)
        {
            string flavorKey = CardTextConstants.GetFlavorText(assetId);
            return LocalizationMapper.HasKey(flavorKey) ? LocalizationMapper.TranslateString(flavorKey) : string.Empty;
        }

        /// <summary>
        /// A key counts as having text only if it exists and translates to a non-empty string.
        /// </summary>
        private bool HasTextForKey(string key)
        {
            return LocalizationMapper.HasKey(key) && !string.IsNullOrEmpty(LocalizationMapper.TranslateString(key));
        }

        /// <summary>
        /// Puts the subtypes first, each followed by a space, then the translated type. For
        /// example, subtypes A and B with type T give "A B T". With no subtypes the result is just
        /// the type.
        /// </summary>
        private string BuildSubtypesAndTypesString(CardData cardData)
        {
            StringBuilder buildTypesString = new StringBuilder();
            BuildSubtypesString(cardData, buildTypesString);
            BuildTypesString(cardData, buildTypesString);
            return buildTypesString.ToString();
        }

        private void BuildSubtypesString(CardData cardData, StringBuilder outputStringBuilder)
        {
            for (int i = 0; i < cardData.SubTypes.Count; i++)
            {
                var type = cardData.SubTypes[i];
                string loc_key = CardTextConstants.GetSubtypeString(type);
                string subtypeString = LocalizationMapper.TranslateString(loc_key);

                outputStringBuilder.Append(subtypeString);
                outputStringBuilder.Append(TYPE_SEPARATOR);
            }
        }

        private void BuildTypesString(CardData cardData, StringBuilder outputStringBuilder)
        {
            string loc_key = CardTextConstants.GetTypeLocKey(cardData);
            outputStringBuilder.Append(LocalizationMapper.TranslateString(loc_key));
        }
    }
}
