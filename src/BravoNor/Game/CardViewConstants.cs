using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Engine.Records;
using UnityEngine;

namespace BravoNor.Game
{
    public abstract class CardViewConstants
    {
        public const string CARD_PREFAB_ROOT_PATH = "Prefabs/Cards/";

        public const string CARD_FRAME_PREFAB_ROOT_PATH = "Prefabs/CardFrames/";

        public const string CARD_IN_COLLECTION_SPRITE_PATH = "Cards/GeneratedSprites/InCollection/";

        public const string CARD_IN_HAND_SPRITE_PATH = "Cards/GeneratedSprites/InHand/";

        public const string CARD_PREFAB_PATH = "Prefabs/CardShell/CardShell";

        public const string CARD_GRAVESTONE_PREFAB_PATH = "Prefabs/CardShell/Gravestone";

        public const string CARD_BACK_PLANT_PREFAB_PATH = "Prefabs/CardShell/CardBack";

        public const string CARD_BACK_ZOMBIES_PREFAB_PATH = "Prefabs/CardShell/CardBack_Zombies";

        public const string TARGET_ICON_PREFAB_PATH = "Prefabs/CardShell/TargetIcon";

        public const string CARD_TOOLTIP = "Prefabs/UI/Game/ToolTipUI";

        public const string FALLBACK_CARD_IN_HAND_SPRITE_NAME = "MISSING_ASSET";

        public const string FALLBACK_FIGHTER_AVATAR_PREFAB_PATH = "Prefabs/Cards/Template_Fighter";

        public const string FALLBACK_BURST_AVATAR_PREFAB_PATH = "Prefabs/Cards/Template_OneTimeEffect";

        public const string CARD_FACE_HOLDER_ROOT_PATH = "Assets/Ship/Cards/CardFaceHolders";

        public const string CARD_FACE_HOLDER_NAME_BASE = "CardFaces_";

        public const string CARD_FACE_HOLDER_COLORLESS_TAG = "Colorless";

        public const string CARD_FACE_HOLDER_MULTICOLOR_TAG = "Multicolor";

        /// <summary>
        /// Plain concatenation with no separator, which relies on the constant's trailing slash.
        /// Example: "Foo" becomes "Cards/GeneratedSprites/InHand/Foo".
        /// </summary>
        public static string GetCardInHandSpritePath(string spriteName)
        {
            return CARD_IN_HAND_SPRITE_PATH + spriteName;
        }

        public static string GetCardSpriteHolderAssetPathForColor(CardColor color)
        {
            string colorTag = GetCardSpriteHolderTagForColor(color);
            // The root has no trailing slash, so the format inserts one. Example: a multicolor
            // value gives "Assets/Ship/Cards/CardFaceHolders/CardFaces_Multicolor".
            return string.Format("{0}/{1}{2}", CARD_FACE_HOLDER_ROOT_PATH,
                                 CARD_FACE_HOLDER_NAME_BASE, colorTag);
        }

        public static string GetCardSpriteHolderTagForColor(CardColor color)
        {
            // None is checked before the multicolor test, and any other single color falls through
            // to its enum name, so asset names must match those enum names.
            if (CardColor.None == color)
            {
                return CARD_FACE_HOLDER_COLORLESS_TAG;
            }
            else if (CardColorUtils.IsMulticolor(color))
            {
                return CARD_FACE_HOLDER_MULTICOLOR_TAG;
            }

            return color.ToString();
        }
    }
}
