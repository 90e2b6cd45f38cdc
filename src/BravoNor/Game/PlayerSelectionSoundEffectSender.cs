/*
 * Sends the audio events for a match setup in a fixed order: player hero, opponent hero, node,
 * faction music, then board background. The background event name uses only the last path segment
 * of the board prefab path, passed through the audio event name sanitizer.
 */
using System;
using BravoNor.Audio;
using BravoNor.Engine;
using UnityEngine;
namespace BravoNor.Game
{
    public class PlayerSelectionSoundEffectSender
    {
        [Inject]
        public SoundManagerInterface SoundManagerInterface { private get; set; }

        public void SendPlayerSelectionSoundEvents(string heroId, string opponentHeroId, string nodeId, FactionType localPlayerFaction, string currentBoardName)
        {   
            // Set Player Hero:
            SoundManagerInterface.GenericSoundEvent("Meta_SetHeroPlayer_" + heroId, null);
            
            // Set Opponent Hero:
            SoundManagerInterface.GenericSoundEvent("Meta_SetHeroOpponent_" + opponentHeroId, null);

            // Set Current Node:
            SoundManagerInterface.GenericSoundEvent("Meta_CurrentNode_" + nodeId, null);
            
            // Set Background Music:
            SoundManagerInterface.MusicEvent(localPlayerFaction);

            // Set Current Background Sound:
            string boardName = StripPathFromPrefabPath(currentBoardName);
            // Only the final path segment is sanitized and then appended to the Meta_Background_
            // prefix.
            string sanitizedBoardName = AudioEventNameSanitizer.Sanitize(boardName);
            SoundManagerInterface.GenericSoundEvent("Meta_Background_" + sanitizedBoardName, null);
        }

        private string StripPathFromPrefabPath(string prefabPath)
        {
            // Splitting on '/' and taking the last piece turns "a/b/c" into "c". A path with no
            // slash comes back unchanged, and a trailing slash yields an empty string.
            string[] pieces = prefabPath.Split('/');
            return pieces[pieces.Length - 1];
        }
    }
}
