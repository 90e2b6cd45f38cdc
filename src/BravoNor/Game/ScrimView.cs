/*
 * Feeds a shader on this object's renderer with a shape texture placed over a tracked object.
 * Awake caches the shader property id and both renderers, and binds ShapeImage to the material's
 * _Shape slot. Each Update, while ShapeImage and ShapeObject are both set, computes the shape's
 * rectangle in the renderer bounds' normalized space and writes it to _ShapeRect.
 * ExecuteInEditMode makes this run in the editor as well.
 */
using UnityEngine;

namespace BravoNor.Game
{
    [ExecuteInEditMode]
    public class ScrimView : MonoBehaviour
    {
        int ShapeRectId;
        public GameObject ShapeObject;
        public Texture2D ShapeImage;
        public Vector2 LocalScaleFactors = Vector2.one;

        Renderer Renderer;
        SpriteRenderer SpriteRenderer;

        public void Awake()
        {
            ShapeRectId = Shader.PropertyToID("_ShapeRect");
            SpriteRenderer = GetComponent<SpriteRenderer>();
            Renderer = GetComponent<Renderer>();
            // sharedMaterial is the material asset shared by every renderer that uses it, so the
            // texture and rect set here affect all of them.
            Renderer.sharedMaterial.SetTexture("_Shape", ShapeImage);
        }

        void Update()
        {
            if (ShapeImage == null || ShapeObject == null)
                return;

            Vector4 rect = GetShapeRect();

            Renderer.sharedMaterial.SetVector(ShapeRectId, rect);
        }

        Vector4 GetShapeRect()
        {
            Vector3 scale = transform.localScale;

            Vector3 bboxMin = Renderer.bounds.min;
            Vector3 bboxMax = Renderer.bounds.max;

            Vector3 pos = ShapeObject.transform.localPosition;

            Rect rect = TryGetTextureRect(SpriteRenderer.sprite);
            float spriteSizeX = rect.width * scale.x;
            float shapeWidth = ShapeImage.width * ShapeObject.transform.localScale.x / spriteSizeX * LocalScaleFactors.x;

            float spriteSizeY = rect.height * scale.y;
            float shapeHeight = ShapeImage.height * ShapeObject.transform.localScale.y / spriteSizeY * LocalScaleFactors.y;

            // Gives the shape center's normalized position across the bounds, 0 at bounds.min and
            // 1 at bounds.max. For example, min.x -2, max.x 2, pos.x 1 and scale 1 give (-2 - 1) /
            // (-4) = 0.75.
            float posX = (bboxMin.x - pos.x * scale.x) / (bboxMin.x - bboxMax.x);
            float posY = (bboxMin.y - pos.y * scale.y) / (bboxMin.y - bboxMax.y);

            // The result is packed as (left, bottom, width, height): the center is moved back by
            // half the size to give the lower-left corner.
            var output = new Vector4
            {
                x = posX - shapeWidth * 0.5f,
                y = posY - shapeHeight * 0.5f,
                z = shapeWidth,
                w = shapeHeight
            };

            return output;
        }

        public static Rect TryGetTextureRect(Sprite sprite)
        {
            try
            {
                return sprite.textureRect;
            }
            catch (System.Exception)
            {
                return new Rect();
            }
        }
    }
}
