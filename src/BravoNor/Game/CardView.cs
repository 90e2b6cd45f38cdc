/*
 * Central contract for a card on screen, joining the precache, positioned-target, ability-grant,
 * health and targetable view roles. It is composed from sub-views set from outside: avatar, frame,
 * card back, target icon and gravestone. All of these except the target icon can be read back
 * through a getter. Other members move the card between hand, board, inspection, lane, one-time
 * effect, progression node and gravestone presentations. It reports hover changes through an event
 * and exposes its entity id, guid, scales, dimmer and visual effect manager.
 */
using System;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Engine.Records;
using UnityEngine;

namespace BravoNor.Game
{
	public interface CardView : PrecacheableResource, PositionedTarget, AbilityGrantableTarget, CardTarget, HealthTarget, TargetableViewObject, ViewObject
	{
		/// <summary>
		/// Hover changes are reported with CardHoverStateChangedEventArgs. SetIsCardHoveringOver
		/// takes the hover flag from outside.
		/// </summary>
		event EventHandler<CardHoverStateChangedEventArgs> CardHoverStateChanged;

		/// <summary>
		/// Two separate ids are exposed: the entity id here and the guid below.
		/// </summary>
		int GetCardEntityId();

		int GetCardGuid();

		void SetCardIdData(CardIdData data);

		void SetAvatar(CardAvatarView avatar);

		CardAvatarView GetAvatar();

		void SetFrame(CardFrameView frame);

		CardFrameView GetFrame();

		void SetCardBack(CardBackView cardBack);

		CardBackView GetCardBack();

		void SetTargetIcon(TargetIconView targetIcon);

		void SetGravestone(GravestoneView gravestone);

		GravestoneView GetGravestone();

		bool IsGravestone();

		void SetInHandSpriteAsset(string path, Sprite desiredSprite);

		string GetInHandSpriteAssetPath();

		void AddChild(ViewObject view);

		CardVisualEffectManager GetVisualEffectManager();

		Dimmer GetDimmer();

		void ResetState();

		void SetIdleSpeed(float speed);

		/// <summary>
		/// Scale is given separately for the card and for its avatar.
		/// </summary>
		Vector3 GetDesiredScale();

		Vector3 GetDesiredAvatarScale();

		AttackAnimationFactory GetAttackAnimationFactory();

		void SetPosition(Vector3 position);

		void OnCardLoaded(CardData cardData);

		void HideInHand();

		void ShowInHand();

		void ShowForInspection();

		/// <summary>
		/// These three board transitions each take a CardViewState.
		/// </summary>
		void TransformOnBoard(CardViewState state);

		void TurnFaceDownOnBoard(CardViewState state);

		void HandlePlayedToBoard(CardViewState state);

		/// <summary>
		/// The caller supplies the Action for the reveal start.
		/// </summary>
		void HandleDiedAsGravestone(Action startRevealAction);

		void HandleShownAsProgressionNode();

		void HandlePlayedAsOneTimeEffect(bool isLocalPlayerPlants);

		void HandleAbilityGranted(GrantableAbilityType type);

		void HandleAbilityRemoved(GrantableAbilityType type);

		void TurnIntoLane();

		void Reveal();

		void SetIsOverActiveTarget(bool isOverTarget);

		void SetPlayable(bool isPlayable);

		void ModifySunCost(int delta);

		void CardReveal();

		void SetIsCardHoveringOver(bool isHoveredOver);
	}
}
