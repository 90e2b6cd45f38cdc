/*
 * Supplies the world position an attacker card aims at, given a lane and a damage visual helper.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public interface PositionedTarget : ViewObject
    {
        Vector3 GetTargetPosition(CardView attacker, LaneViewController location, DamageVisualUtility utils);
    }
}
