/*
 * Base view contract: access to the backing GameObject and a 2D point hit test.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public interface ViewObject
    {
        GameObject GetGameObject();
        bool Overlaps(Vector2 point);
    }
}
