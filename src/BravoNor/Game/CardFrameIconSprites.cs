/*
 * Scriptable asset holding one editor-assigned sprite per card frame icon type, and resolving an
 * icon type to its sprite. Icon views call GetSpriteByType each time they recompute which attack
 * or health icon to show.
 */
using System;
using UnityEngine;

namespace BravoNor.Game
{
    public class CardFrameIconSprites : ScriptableObject, IconSprites
    {
        public Sprite BasicAttackSprite;
        public Sprite BasicHealthSprite;
        public Sprite ArmorSprite;
        public Sprite DeadlySprite;
        public Sprite FrenzySprite;
        public Sprite MultiSprite;
        public Sprite StrikethroughSprite;
        public Sprite TruestrikeSprite;
        public Sprite UnhurtableSprite;
        public Sprite AmbushSprite;
        public Sprite AttackOverrideSprite;
		
		public Sprite GetSpriteByType(CardFrameIconType type)
		{
			switch(type)
			{
				case CardFrameIconType.BasicAttack: return BasicAttackSprite;
				case CardFrameIconType.BasicHealth: return BasicHealthSprite;
				case CardFrameIconType.Armor: return ArmorSprite;
				case CardFrameIconType.Deadly: return DeadlySprite;
				case CardFrameIconType.Frenzy: return FrenzySprite;
				case CardFrameIconType.Multi: return MultiSprite;
				case CardFrameIconType.Strikethrough: return StrikethroughSprite;
				case CardFrameIconType.Truestrike: return TruestrikeSprite;
				case CardFrameIconType.Unhurtable: return UnhurtableSprite;
				case CardFrameIconType.Ambush: return AmbushSprite;
				case CardFrameIconType.AttackOverride: return AttackOverrideSprite;
			}
			
			// An icon type with no case reaches this throw, so a new enum value needs a matching
			// field and case here. A field left unassigned in the asset returns null instead of
			// throwing.
			throw new System.Exception(string.Format("You forgot to map {0} to a Sprite", type));
		}
    }
}
