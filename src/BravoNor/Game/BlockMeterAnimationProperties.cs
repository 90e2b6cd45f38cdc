using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Timings and text prefabs of the block meter's animations, set on the board's meter. The
    /// charge text prefab for an amount is the entry at amount - 1; an amount with no entry gets
    /// no text (an empty name).
    /// </summary>
    public class BlockMeterAnimationProperties : MonoBehaviour
    {
        public BlockMeterFillDirection FillDirection = BlockMeterFillDirection.Regular;
        public float TimeToFill = 0.5f;
        public float TimeToFillForBlock = 0.5f;
        public float TimeToHoldFullMeter = 0.5f;
        public float TimeToDepleteFullMeter = 0.5f;
        public Vector3 TextLocationOffset = Vector3.zero;
        public string[] ChargeTextPrefabs = new string[0];

        public string GetPrefabFromChargeAmount(int chargeAmount)
        {
            int index = chargeAmount - 1;
            return index >= 0 && index < ChargeTextPrefabs.Length && ChargeTextPrefabs[index] != null
                ? ChargeTextPrefabs[index]
                : string.Empty;
        }
    }
}
