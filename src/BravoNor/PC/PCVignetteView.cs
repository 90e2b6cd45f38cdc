/*
 * Runs the PC vignette screen. Boot images show until hidden, then a game tile shows the
 * composite, with plant and zombie tiles popping in and out at random grid cells over it. The grid
 * is the game tile's rect measured in background-sized cells, recomputed when that rect changes
 * size. Each faction runs RandomTileCountPerFaction independent chains: show a tile, wait, hide
 * it, wait an interval, return it to a shared pool, then repeat. Each faction tracks its occupied
 * cells separately, so a plant and a zombie may share a cell index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace BravoNor.PC
{
    public class PCVignetteView : strange.extensions.mediation.impl.View
    {
        [SerializeField] private Image BootLeft;
        [SerializeField] private Image BootRight;
        /// <summary>
        /// The game tile's rect size defines the grid that random tiles are placed on.
        /// </summary>
        [SerializeField] private Image GameTile;

        [SerializeField] private TileHolder RandomTileTemplate;
        [SerializeField] private Transform TileAnchor;

        [SerializeField] private StandaloneCameraFitter TransitionCameraFitter;

        /// <summary>
        /// RandomTileTime is how long a tile stays fully shown. RandomTileInterval caps the random
        /// first delay, sets the pause after a tile hides, and sets the retry wait when every cell
        /// is taken.
        /// </summary>
        public float RandomTileTime = 5;
        public float RandomTileInterval = 5;
        public float RandomTileCountPerFaction = 10;

        [Header("Images")]
        public Texture2D Background;
        public Texture2D PlantIcon;
        public Texture2D ZombieIcon;
        [SerializeField] private Sprite RandomTileBgPlants;
        [SerializeField] private Sprite[] RandomTileSpritesPlants;
        [SerializeField] private Sprite RandomTileBgZombies;
        [SerializeField] private Sprite[] RandomTileSpritesZombies;

        /// <summary>
        /// Pool of hidden tiles shared by both factions. A tile is pushed back only after its
        /// display coroutine has finished its closing interval.
        /// </summary>
        private readonly Stack<TileHolder> UnusedRandomTiles = new Stack<TileHolder>();

        /// <summary>
        /// Grid size in background-sized cells, rounded up so partial edge cells count. Example: a
        /// 1000x600 rect over a 512x512 background gives 2 by 2.
        /// </summary>
        private int MaxIconsX;
        private int MaxIconsY;

        /// <summary>
        /// Plant cells are shifted up by half a background height, and zombie cells right by half a
        /// width.
        /// </summary>
        private Vector2 PlantBaseOffset;
        private Vector2 ZombieBaseOffset;

        /// <summary>
        /// Last rect size seen, which lets Update recompute the grid only when the size changes.
        /// </summary>
        private Vector2 LastCanvasSize;

        protected override void Awake()
        {
            base.Awake();
            OnCanvasSizeChanged();
        }

        private void Update()
        {
            // Polled every frame; the grid values change only when the rect's width or height
            // differs from the last recorded size.
            var canvasSize = new Vector2(GameTile.rectTransform.rect.width, GameTile.rectTransform.rect.height);
            if (canvasSize != LastCanvasSize)
            {
                OnCanvasSizeChanged();
            }
        }

        public void OnCanvasSizeChanged()
        {
            PlantBaseOffset = new Vector2(0, Background.height / 2f);
            ZombieBaseOffset = new Vector2(Background.width / 2f, 0);
            MaxIconsX = Mathf.CeilToInt(GameTile.rectTransform.rect.width / Background.width);
            MaxIconsY = Mathf.CeilToInt(GameTile.rectTransform.rect.height / Background.height);
            LastCanvasSize = new Vector2(GameTile.rectTransform.rect.width, GameTile.rectTransform.rect.height);
        }

        public void ShowBoot()
        {
            // The transition camera fitter stays off until EnableTransitonCameraScreenFitter runs
            // after the transition completes.
            TransitionCameraFitter.enabled = false;
            BootLeft.enabled = true;
            BootRight.enabled = true;
            GameTile.enabled = false;
        }

        public void HideBoot()
        {
            BootLeft.enabled = false;
            BootRight.enabled = false;
        }

        public void ShowGame()
        {
            BootLeft.enabled = false;
            BootRight.enabled = false;
            GameTile.enabled = true;
            // The grid is recomputed before the chains start, so the first placements use the rect
            // as it is now.
            OnCanvasSizeChanged();
            
            // Each pass starts one plant chain and one zombie chain, each with its own random
            // first delay of 1 to RandomTileInterval seconds. With the default of 10, that is 20
            // chains.
            for (var i = 0; i < RandomTileCountPerFaction; ++i)
            {
                StartCoroutine(InvokeIn(UnityEngine.Random.Range(1f, RandomTileInterval), PlayPlantTile));
                StartCoroutine(InvokeIn(UnityEngine.Random.Range(1f, RandomTileInterval), PlayZombieTile));
            }
        }

        /// <summary>
        /// Waits the given seconds of scaled time, then calls the callback if one was given.
        /// </summary>
        private IEnumerator InvokeIn(float time, Action callback)
        {
            yield return new WaitForSeconds(time);
            if (callback != null)
            {
                callback();
            }
        }

        public void SetInGameSprite(Texture2D tex)
        {
            // The sprite covers the whole texture, with a centred pivot.
            var sprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            GameTile.sprite = sprite;
        }

        public void EnableTransitonCameraScreenFitter()
        {
            TransitionCameraFitter.enabled = true;
        }

        /// <summary>
        /// Cell indices currently held by each faction, stored as x + MaxIconsX * y. For example,
        /// in a 2-wide grid, cell (1, 1) is 3.
        /// </summary>
        private readonly List<int> PlantIndices = new List<int>();
        private readonly List<int> ZombieIndices = new List<int>();

        private void PlayPlantTile()
        {
            PlayPlantTile(RandomTileTime);
        }

        /// <summary>
        /// One step of a plant chain. If every cell already holds a plant tile, it retries after
        /// RandomTileInterval. Otherwise it takes a pooled or new tile, picks a random plant
        /// sprite, claims a free cell, and shows the tile; when the display finishes, the cell is
        /// freed and the next step starts.
        /// </summary>
        private void PlayPlantTile(float time)
        {
            if (PlantIndices.Count >= MaxIconsX * MaxIconsY)
            {
                StartCoroutine(InvokeIn(RandomTileInterval, PlayPlantTile));
                return;
            }

            var tile = GetOrCreateTile();

            tile.Bg.sprite = RandomTileBgPlants;
            // The integer Random.Range excludes its upper bound, so any sprite in the array can be
            // chosen. SetNativeSize then sizes the icon to that sprite.
            tile.Icon.sprite = RandomTileSpritesPlants[UnityEngine.Random.Range(0, RandomTileSpritesPlants.Length)];
            tile.Icon.SetNativeSize();

            int x, y, index;
            // Retries until it finds a cell that this faction is not already using. If every cell
            // is taken, the chain waits an interval above instead of entering this loop.
            do
            {
                x = UnityEngine.Random.Range(0, MaxIconsX);
                y = UnityEngine.Random.Range(0, MaxIconsY);
                index = x + MaxIconsX * y;
            } while (PlantIndices.Contains(index));

            var rect = tile.transform as RectTransform;
            if (rect != null)
            {
                // Example with a 512-pixel background: cell (1, 0) is placed at (512, 0) plus the
                // plant offset of (0, 256), giving (512, 256).
                rect.anchoredPosition = new Vector2(x * Background.width + PlantBaseOffset.x, y * Background.height + PlantBaseOffset.y);
                PlantIndices.Add(index);
                // The closure captures this call's index, so the exact cell claimed here is the
                // one released when the display ends.
                StartCoroutine(DisplayTileForTime(tile, time, () => {
                    PlantIndices.Remove(index);
                    PlayPlantTile();
                }));
            }
        }

        private void PlayZombieTile()
        {
            PlayZombieTile(RandomTileTime);
        }

        /// <summary>
        /// Same as the plant step, but using the zombie sprites, the zombie index list and the
        /// zombie offset.
        /// </summary>
        private void PlayZombieTile(float time)
        {
            if (ZombieIndices.Count >= MaxIconsX * MaxIconsY)
            {
                StartCoroutine(InvokeIn(RandomTileInterval, PlayZombieTile));
                return;
            }

            var tile = GetOrCreateTile();

            tile.Bg.sprite = RandomTileBgZombies;
            tile.Icon.sprite = RandomTileSpritesZombies[UnityEngine.Random.Range(0, RandomTileSpritesZombies.Length)];
            tile.Icon.SetNativeSize();

            int x, y, index;
            // This retry runs only after the check above has found at least one free zombie cell.
            do
            {
                x = UnityEngine.Random.Range(0, MaxIconsX);
                y = UnityEngine.Random.Range(0, MaxIconsY);
                index = x + MaxIconsX * y;
            } while (ZombieIndices.Contains(index));

            var rect = tile.transform as RectTransform;
            if (rect != null)
            {
                rect.anchoredPosition = new Vector2(x * Background.width + ZombieBaseOffset.x, y * Background.height + ZombieBaseOffset.y);
                ZombieIndices.Add(index);
                StartCoroutine(DisplayTileForTime(tile, time, () => {
                    ZombieIndices.Remove(index);
                    PlayZombieTile();
                }));
            }
        }

        /// <summary>
        /// Reuses the most recently returned tile if there is one, otherwise instantiates the
        /// template under TileAnchor. SetParent with false keeps the tile's local values instead of
        /// its world position.
        /// </summary>
        private TileHolder GetOrCreateTile()
        {
            TileHolder tile;
            if (UnusedRandomTiles.Count > 0)
            {
                tile = UnusedRandomTiles.Pop();
            }
            else
            {
                tile = Instantiate(RandomTileTemplate);
                tile.transform.SetParent(TileAnchor, false);
            }

            return tile;
        }

        /// <summary>
        /// The yield null before each WaitWhile gives the Animator a frame to enter the state just
        /// played. Polling at once could still see the previous state and end the wait early.
        /// </summary>
        private IEnumerator DisplayTileForTime(TileHolder tile, float time, Action onDone)
        {
            tile.gameObject.SetActive(true);
            tile.Animator.Play("Sidebar_In");
            
            yield return null;
            yield return new WaitWhile(() => tile.Animator.GetCurrentAnimatorStateInfo(0).IsName("Sidebar_In"));
            
            yield return new WaitForSeconds(time);
            
            tile.Animator.Play("Sidebar_Out");
            
            yield return null;
            yield return new WaitWhile(() => tile.Animator.GetCurrentAnimatorStateInfo(0).IsName("Sidebar_Out"));

            // Sprites are cleared on hide so a pooled tile carries no old images.
            tile.gameObject.SetActive(false);
            tile.Bg.sprite = null;
            tile.Icon.sprite = null;

            // The cell stays claimed and the tile stays out of the pool for one more interval
            // after hiding, before onDone frees the cell and continues the chain.
            yield return new WaitForSeconds(RandomTileInterval);
            
            UnusedRandomTiles.Push(tile);
            if (onDone != null)
            {
                onDone();
            }
        }
    }
}
