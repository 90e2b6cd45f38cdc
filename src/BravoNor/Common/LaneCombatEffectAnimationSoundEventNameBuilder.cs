/*
 * Builds the sound event name for a lane combat effect animation from the card behind its view.
 * The playable type and state name are fixed at construction, while the faction and prefab name
 * are looked up on each read through the card GUID finder, card data provider and entity model.
 */
using System;

using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Game;

using UnityEngine;

namespace BravoNor.Common
{
  public class LaneCombatEffectAnimationSoundEventNameBuilder : SoundEventNameBuilder
  {
    private readonly EffectAnimation EffectAnimation;
    private readonly CardGuidFinder CardGuidFinder;
    private readonly EntityModel EntityModel;
    private readonly Core.Utilities.CardDataProvider CardDataProvider;
    private readonly string PlayableType;
    private readonly string StateName;

    public LaneCombatEffectAnimationSoundEventNameBuilder(
      EffectAnimation effectAnimation,
      CardGuidFinder cardGuidFinder,
      EntityModel entityModel,
      Core.Utilities.CardDataProvider cardDataProvider,
      string playableType,
      string stateName)
    {
      this.EffectAnimation = effectAnimation;
      this.CardGuidFinder = cardGuidFinder;
      this.EntityModel = entityModel;
      this.CardDataProvider = cardDataProvider;
      this.PlayableType = playableType;
      this.StateName = stateName;
    }

    /// <summary>
    /// Builds a name such as "Play_{type}_{faction}_{prefab}_{state}". Returns null when the
    /// animation is not a CardViewProvider.
    /// </summary>
    public String EventName { 
      // Nothing is cached, so each read repeats all the lookups against the current entity model.
      get {
        CardViewProvider cardViewProvider = this.EffectAnimation as CardViewProvider;
        if(cardViewProvider != null)
        {
          CardView cardView = cardViewProvider.CardView;
          // The same entity ID drives both the card data lookup and the faction lookup.
          int entityId = cardView.GetCardEntityId();
          String prefabName = this.CardDataProvider.GetCardData(CardGuidFinder.GetAssetId(entityId)).PrefabName;
          FactionType faction = EntityModel.GetEntityById(entityId).GetFaction();
          // The faction enum is formatted by its name, so type "Lane", prefab "Pea" and state
          // "Attack" give "Play_Lane_<faction name>_Pea_Attack".
          return String.Format("Play_{0}_{1}_{2}_{3}", this.PlayableType, faction, prefabName, this.StateName);
        }

        return null;
      }
    }
  }
}
