/*
 * Supplies sound-event data at the end of a game: the local player's id read from the shared game
 * model, an empty asset id, and the game object passed in at construction as the audio source.
 */
using BravoNor.Core;
using BravoNor.Core.Application;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.HeroLevels;
using UnityEngine;
using strange.extensions.mediation.impl;
using Logger = BravoNor.Application.Logger;

namespace BravoNor.Game {
   public class GameEndDatabag : SoundDatabagInterface {
      private readonly GameModel GameModel;
      private readonly GameObject AudibleGameObject;

      public GameEndDatabag(GameObject go, GameModel gm) {
         GameModel = gm;
         AudibleGameObject = go;
      }

      public int GetPlayerId() {
         return GameModel.LocalPlayerId;
      }

      public string GetAssetId() {
         return string.Empty; // no Asset
      }

      public GameObject GetGameObject() {
         return AudibleGameObject;
      }
   }
}
