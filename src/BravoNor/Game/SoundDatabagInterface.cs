/*
 * Tags a sound-carrying GameObject with the id of its owning player and an asset id.
 */
using UnityEngine;

namespace BravoNor.Game
{
	public interface SoundDatabagInterface
	{
        int GetPlayerId();
		string GetAssetId();
		GameObject GetGameObject();
	}
}
