/*
 * A ScriptableObject that holds PlayerParameters. CreateParameters returns Parameters.Clone()
 * rather than the stored instance.
 */
using BravoNor.Engine.Utilities;
using UnityEngine;
namespace BravoNor.Game
{
    public class PlayerParametersAsset: ScriptableObject
    {
        public PlayerParameters Parameters;

        public PlayerParameters CreateParameters() {
            return Parameters.Clone();
        }
    }
}
