using System;
using BravoNor.Core;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Utilities;

namespace BravoNor.Game
{
    public class CardTooltipTextFactory
    {
        /// <summary>
        /// Localization keys for format strings that receive the description as {0} and the
        /// creation-source text as {1}.
        /// </summary>
        private const string HERALD_WITH_CASUAL_TEXT_TOOLTIP_KEY =
            "HERALD_CARD_WITH_CASUAL_TEXT_TOOLTIP";

        private const string HERALD_WITHOUT_CASUAL_TEXT_TOOLTIP_KEY =
            "HERALD_CARD_WITHOUT_CASUAL_TEXT_TOOLTIP";

        [Inject]
        public CreationSourceFinder CreationSourceFinder { private get; set; }

        [Inject]
        public CardTextGenerator CardTextGenerator { private get; set; }

        [Inject]
        public EntityViewMapper ViewMap { private get; set; }

        [Inject]
        public InlineTextTagConverter InlineTextTagConverter { private get; set; }

        [Inject]
        public LocalizationMapper Localizer { private get; set; }

        public string GetCasualText(int cardId)
        {
            // The incoming id is used both for the view lookup and for the creation-source search,
            // while the text generator is queried with the view's own guid.
            CardView view = ViewMap.GetViewObject<CardView>(cardId);
            string description = GetTranslatedShortDescription(view);

            int creatorGuid = CreationSourceFinder.FindCreationSourceGuid(cardId);
            // A result of -1 is treated as having no creation source, and the plain description is
            // returned.
            if (creatorGuid != -1)
            {
                return CreationSourceText(view, creatorGuid, description);
            }

            return description;
        }

        private string GetTranslatedShortDescription(CardView view)
        {
            string cardDescription = CardTextGenerator.GetShortDescription(view.GetCardGuid());
            string translatedDescription = InlineTextTagConverter.Convert(cardDescription);

            return translatedDescription;
        }

        private string CreationSourceText(CardView view, int creationSourceGuid, string description)
        {
            int guid = view.GetCardGuid();
            string creationSourceDescription = CardTextGenerator.GetCreationSourceText(
                creationSourceGuid,
                guid
            );

            // With no creation-source text, the plain description is returned and no format is
            // applied.
            if (string.IsNullOrEmpty(creationSourceDescription))
            {
                return description;
            }

            string format = GetHeraldTooltipFormat(description);
            return string.Format(format, description, creationSourceDescription);
        }

        private string GetHeraldTooltipFormat(string description)
        {
            // An empty description selects the format meant to carry no casual text; the empty
            // string is still passed to string.Format as {0}.
            string key =
                string.IsNullOrEmpty(description)
                    ? HERALD_WITHOUT_CASUAL_TEXT_TOOLTIP_KEY
                    : HERALD_WITH_CASUAL_TEXT_TOOLTIP_KEY;

            return Localizer.TranslateString(key);
        }

        public string GetTargetingText(int cardId)
        {
            CardView view = ViewMap.GetViewObject<CardView>(cardId);

            // Targeting text carries no creation-source part and needs only the tag conversion.
            string description = CardTextGenerator.GetTargetHint(view.GetCardGuid());

            string translatedDescription = InlineTextTagConverter.Convert(description);

            return translatedDescription;
        }
    }
}
