/*
 * Specialises the property block modifier for SpriteRenderer; both arguments are optional, so an
 * instance can be built with no renderer and pointed at one later through Reset.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace BravoNor.Utilities.Graphics
{
    public sealed class SpriteRendererMaterialPropertyModifier : MaterialPropertyBlockModifier<SpriteRenderer>
    {
        public SpriteRendererMaterialPropertyModifier(
            [CanBeNullAttribute] SpriteRenderer renderer = null,
            [CanBeNullAttribute] MaterialPropertyBlock propertyBlock = null
                ) : base(renderer, propertyBlock)
        {
        }
    }
}
