using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Game
{
    public class TiledSpriteView : View
    {
        private readonly List<GameObject> ViewObjects = new List<GameObject>();

        private readonly List<GameObject> TilePool = new List<GameObject>();
        
        /// <summary>
        /// A prefab that represents the left end cap of this sprite.
        /// </summary>
        public GameObject LeftEndCap;

        /// <summary>
        /// A prefab that represents the right end cap of this sprite.
        /// </summary>
        public GameObject RightEndCap;

        /// <summary>
        /// A prefab that gets tiled in between the end caps.
        /// </summary>
        public GameObject Tile;

        /// <summary>
        /// These extra pixels are added to our minimum tile width to prevent the bkgd lines in the lawn board from peeking through
        /// due to a small float value being off in an existing sprite
        /// </summary>
        public float SizePadding;
        
        private GameObject LeftEndClone;

        private GameObject RightEndClone;

        protected override void Awake()
        {
            // Clone the end caps so I can avoid trying to reuse them and I don't have to know which one to use where.
            this.LeftEndClone = Instantiate(this.LeftEndCap);
            this.RightEndClone = Instantiate(this.RightEndCap);
        }

        public void SetMinWidth(float width)
        {
            // Hides everything first, so a width of zero or less leaves nothing visible.
            ClearView();

            if(width <= 0)
            {
                return;
            }

            float endCapWidth = GetSpriteWidth(this.LeftEndCap);
            float rightEndCapWidth = GetSpriteWidth(this.RightEndCap);
            float tileWidth = GetSpriteWidth(this.Tile);

            // When the caps together are wider than the requested width, the middle is clamped to
            // 0 plus padding. For example, width 10 with caps of 2 and 2 and padding 0.1 gives
            // 6.1.
            float middleSectionWidth = Math.Max(width - (endCapWidth + rightEndCapWidth), 0) + this.SizePadding;

            // Since all tiles have to be even size, we will have a last tile that is partially visible. We need to
            // round up to the next full tile, so we use ceil.
            int numTiles = (int)Math.Ceiling(middleSectionWidth/tileWidth);

            // Make the required number of tiles
            if (this.TilePool.Count < numTiles)
            {
                MakeABunchOfTiles(numTiles - this.TilePool.Count);
            }

            // Position the tiles and the end caps and visualize them
            SetupViewObjects(numTiles);
        }

        public void ClearView()
        {
            foreach (GameObject viewObject in this.ViewObjects)
            {
                // Objects are only hidden, never destroyed, so pooled tiles and caps are reused on
                // the next call.
                viewObject.GetComponent<SpriteRenderer>().enabled = false;
            }

            this.ViewObjects.Clear();
        }

        /// <summary>
        /// Sprite ".size" is not defined for sprites with a willRenderMode of tiled. This is a convenience function that
        /// gets width of 1 sprite so we can calculate the number of tiles we need.
        /// </summary>
        private float GetSpriteWidth(GameObject spriteObj)
        {
            Sprite sprite = spriteObj.GetComponent<SpriteRenderer>().sprite;
            // Takes the prefab's local scale into account; a parent's scale is not included.
            return sprite.bounds.size.x * spriteObj.transform.localScale.x;
        }

        private void SetupViewObjects(int numTiles)
        {
            float endCapWidth = GetSpriteWidth(this.LeftEndCap);
            float tileWidth = GetSpriteWidth(this.Tile);
            float rightEndCapWidth = GetSpriteWidth(this.RightEndCap);

            Vector3 worldPos = this.transform.position;

            // Centering uses the tiles and the left cap only; the right cap's width is left out,
            // so the row sits half a right cap to the right of the center.
            float totalWidth = tileWidth*numTiles + endCapWidth;
            float halfTotalWidth = totalWidth*0.5f;
            worldPos.x -= halfTotalWidth;

            ActivateViewObject(this.LeftEndClone, worldPos + this.LeftEndCap.transform.localPosition);

            float offset = endCapWidth;
            for (int i = 0; i < numTiles; i++)
            {
                // The first step moves by the left cap's width and every later step by one tile.
                worldPos.x += offset;
                offset = tileWidth;

                ActivateViewObject(this.TilePool[i], worldPos + this.Tile.transform.localPosition);
            }

            // Reset the offset to the end of the last tile and activate the end cap
            offset = rightEndCapWidth; 
            // The right cap is placed one right-cap width after the last tile's position, and each
            // object is placed by its own left edge as offset above.
            worldPos.x += offset;
            ActivateViewObject(this.RightEndClone, worldPos + this.RightEndCap.transform.localPosition);
        }

        private void ActivateViewObject(GameObject viewObject, Vector3 worldPos)
        {
            // Snap the object into position and make it visible.
            viewObject.transform.position = worldPos;
            // Every object must carry a SpriteRenderer, or this throws.
            SpriteRenderer leftCapRenderer = viewObject.GetComponent<SpriteRenderer>();
            leftCapRenderer.enabled = true;

            this.ViewObjects.Add(viewObject);
        }
        
        private void MakeABunchOfTiles(int numTiles)
        {
            for (int i = 0; i < numTiles; ++i)
            {
                // Each tile is a clone without a parent; clones are never destroyed here.
                GameObject tile = Instantiate(this.Tile);                
                this.TilePool.Add(tile);
            }
        }
    }
}
