/*
 * Drives the PC vignette through loading. After injection it shows the boot images, then reacts
 * once to each of three signals: the init-screen hide, the transition-intro completion and the
 * transition completion. It also builds a composite texture from the background. The plant icon is
 * centred horizontally and split across the top and bottom edges, and the zombie icon is centred
 * vertically and split across the left and right edges. The composite becomes the view's in-game
 * sprite.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BravoNor.PC
{
    public class PCVignetteMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public PCVignetteView View { get; set; }

        [Inject]
        public BravoNor.Game.HideInitScreenSignal HideInitScreenSignal { get; set; }

        [Inject]
        public BravoNor.Common.ScreenLoader ScreenLoader { get; set; }

        private Texture2D GeneratedComposite;

        [PostConstruct]
        public void OnPostConstruct()
        {
            View.ShowBoot();
            // AddOnce removes each handler after its first call, so a later dispatch of these
            // signals does not re-run the view changes.
            HideInitScreenSignal.AddOnce(HideBootImage);

            ScreenLoader.OnTransitionIntroCompleteSignal.AddOnce(OnTransitionIntroComplete);
            ScreenLoader.OnTransitionCompleteSignal.AddOnce(OnTransitionComplete);

            GeneratedComposite = GenerateComposite(View.Background, View.PlantIcon, View.ZombieIcon);
            View.SetInGameSprite(GeneratedComposite);
        }

        private void HideBootImage()
        {
            View.HideBoot();
        }

        private void OnTransitionIntroComplete()
        {
            View.ShowGame();
        }

        private void OnTransitionComplete()
        {
            View.EnableTransitonCameraScreenFitter();
        }

        /// <summary>
        /// Starts from a copy of the background's pixels and alpha-blends each icon pixel onto it.
        /// The x and y are wrapped with modulo so any part of an icon past an edge lands on the
        /// opposite edge. The GetPixels32 arrays are flat and row-major, so pixel (x, y) sits at x
        /// + y * width.
        /// </summary>
        static private Texture2D GenerateComposite(Texture2D background, Texture2D plantIcon, Texture2D zombieIcon)
        {
            var result = new Texture2D(background.width, background.height, TextureFormat.ARGB32, false);
            var resultPixels = background.GetPixels32();
            var plantPixels = plantIcon.GetPixels32();
            var zombiePixels = zombieIcon.GetPixels32();

            // Example with a 512x512 background and a 128x128 plant icon: xCoord runs 192 to 319.
            // yCoord starts at 448, reaches 511 at y = 63, then wraps from 512 % 512 = 0 up to 63.
            for (var x = 0; x < plantIcon.width; x++)
            {
                for (var y = 0; y < plantIcon.height; y++)
                {
                    var xCoord = (result.width / 2 - plantIcon.width / 2 + x) % result.width;
                    var yCoord = (result.height - plantIcon.height / 2 + y) % result.height;
                    resultPixels[xCoord + yCoord * result.width] = Blend(plantPixels[x + y * plantIcon.width], resultPixels[xCoord + yCoord * result.width]);
                }
            }

            for (var x = 0; x < zombieIcon.width; x++)
            {
                for (var y = 0; y < zombieIcon.height; y++)
                {
                    var xCoord = (result.width - zombieIcon.width / 2 + x) % result.width;
                    var yCoord = (result.height / 2 - zombieIcon.height / 2 + y) % result.height;
                    resultPixels[xCoord + yCoord * result.width] = Blend(zombiePixels[x + y * zombieIcon.width], resultPixels[xCoord + yCoord * result.width]);
                }
            }

            // The blended pixels are written back, and Apply is needed to upload them to the GPU
            // before the texture is used for a sprite.
            result.SetPixels32(resultPixels);
            result.Apply();
            return result;
        }

        /// <summary>
        /// Source-over blending: each colour channel is src * srcAlpha + dst * (1 - srcAlpha), and
        /// alpha is srcAlpha + dstAlpha * (1 - srcAlpha), scaled back to 0 to 255. Example: src red
        /// 255 at alpha 128 over opaque black gives red 128 and alpha 255.
        /// </summary>
        static private Color32 Blend(Color32 src, Color32 dst)
        {
            float srcAlpha = src.a / 255f;
            float dstAlpha = dst.a / 255f;

            return new Color32(
                (byte)(src.r * srcAlpha + dst.r * (1 - srcAlpha)),
                (byte)(src.g * srcAlpha + dst.g * (1 - srcAlpha)),
                (byte)(src.b * srcAlpha + dst.b * (1 - srcAlpha)),
                (byte)(255f * (srcAlpha + dstAlpha * (1 - srcAlpha)))
            );
        }
    }
}
