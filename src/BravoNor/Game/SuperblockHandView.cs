/*
 * Hand view for superblock cards that also supplies the draw animation config and the
 * play-now-or-later message bubble config.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public interface SuperblockHandView : HandView, ViewObject
    {
        DrawSuperblockAnimationConfig GetDrawSuperblockAnimationConfig();
        PlayNowOrLaterMessageConfig GetMessageBubbleConfig();
    }
}
