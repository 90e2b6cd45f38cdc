/*
 * Write-only sprite property, so callers can assign a sprite but never read it back.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public interface SpriteSetter
    {
        Sprite sprite { set; }
    }
}
