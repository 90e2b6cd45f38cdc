/*
 * SpriteSetter that ignores every sprite assigned to it, used when no renderer or Image exists.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public class NullSpriteSetter : SpriteSetter
    {
        public Sprite sprite
        {
            set { /* noop */ }
        }
    }
}
