/*
 * Loads sprites by integer index from resource paths and caches them per provider instance. On a
 * cache miss, the base class builds a path from the subclass's format and path rule, loads the
 * sprite and stores it. The three subclasses differ in folder and file prefix, and in whether -1
 * maps to an unknown sprite.
 */
using System.Collections.Generic;
using UnityEngine;
namespace BravoNor.PVP
{
    public abstract class IndexedSpriteProvider
    {
        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        private readonly Dictionary<int, Sprite> Sprites = new Dictionary<int, Sprite>();

        public virtual Sprite GetSpriteAt(int index)
        {
            Sprites.TryGetValue(index, out var sprite);
            // A missing key and a cached null both take this branch, so an index whose load
            // produced null is loaded again on the next call.
            if (null == sprite)
            {
                var pathFormat = GetSpritePathFormat();
                var path = GetSpritePath(pathFormat, index);
                sprite = this.ResourceLoader.LoadResource<Sprite>(path);
                Sprites[index] = sprite;
            }

            return sprite;
        }

        protected abstract string GetSpritePath(string pathFormat, int index);

        protected abstract string GetSpritePathFormat();
    }

    public class PvpRankFrameProvider : IndexedSpriteProvider
    {
        protected override string GetSpritePath(string pathFormat, int index)
        {
            // Example: index 3 gives Pvp/Frames/frame_3, and index -1 gives
            // Pvp/Frames/frame_unknown.
            return index == -1 ? string.Format(pathFormat, "unknown") : string.Format(pathFormat, index);
        }

        protected override string GetSpritePathFormat()
        {
            return "Pvp/Frames/frame_{0}";
        }
    }

    public class PvpRankStarProvider : IndexedSpriteProvider
    {
        protected override string GetSpritePath(string pathFormat, int index)
        {
            // There is no -1 case here, so -1 gives Pvp/Stars/star_-1.
            return string.Format(pathFormat, index);
        }

        protected override string GetSpritePathFormat()
        {
            return "Pvp/Stars/star_{0}";
        }
    }

    public class PvpRankIconProvider : IndexedSpriteProvider
    {
        protected override string GetSpritePath(string pathFormat, int index)
        {
            // Same rule as the frames: -1 maps to rankicon_unknown, and any other index is used as
            // the number.
            return index == -1 ? string.Format(pathFormat, "unknown") : string.Format(pathFormat, index);
        }

        protected override string GetSpritePathFormat()
        {
            return "Pvp/Icons/rankicon_{0}";
        }
    }
}
