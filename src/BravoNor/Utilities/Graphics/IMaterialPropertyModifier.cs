/*
 * Sets shader properties on a renderer through a chained interface. Every method returns an
 * IMaterialPropertyModifier marked NotNull, so calls can follow one another. Values are keyed by
 * ShaderUtils.Property. Because it is IDisposable, callers dispose of it when finished.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace BravoNor.Utilities.Graphics
{
    public interface IMaterialPropertyModifier : IDisposable
    {
        [NotNull]
        IMaterialPropertyModifier Reset([NotNull] Renderer renderer);

        [NotNull]
        IMaterialPropertyModifier SetMainSprite([NotNull] Sprite sprite);

        [NotNull]
        IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, [NotNull] Texture texture);

        /// <summary>
        /// Unlike the other setters, this one takes a second property id, alphaTextureId, along
        /// with the sprite.
        /// </summary>
        [NotNull]
        IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, [NotNull] Sprite sprite, ShaderUtils.Property alphaTextureId);

        [NotNull]
        IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, float value);

        [NotNull]
        IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, Color color);

        [NotNull]
        IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, Vector4 vec4);

        [NotNull]
        IMaterialPropertyModifier Set(ShaderUtils.Property propertyId, Matrix4x4 mat4);

        [NotNull]
        IMaterialPropertyModifier SetProperties();
    }
}
