/*
 * Copies a LayoutElement's layout settings onto the LayoutElement a target object gets through
 * GetOrAddComponent.
 */
namespace BravoNor.UI
{
    using BravoNor.Utilities;
    using UnityEngine;
    using UnityEngine.UI;

    public static class LayoutElementExtensions
    {
        public static void CopyParamsTo(this LayoutElement layoutElement, GameObject go)
        {
            LayoutElement targetLayoutElement = go.GetOrAddComponent<LayoutElement>();

            targetLayoutElement.ignoreLayout = layoutElement.ignoreLayout;

            // When the source ignores layout, only that flag is copied, and the target keeps its
            // previous size values.
            if (layoutElement.ignoreLayout)
            {
                return;
            }

            targetLayoutElement.useGUILayout = layoutElement.useGUILayout;
            targetLayoutElement.flexibleHeight = layoutElement.flexibleHeight;
            targetLayoutElement.flexibleWidth = layoutElement.flexibleWidth;
            targetLayoutElement.minHeight = layoutElement.minHeight;
            targetLayoutElement.minWidth = layoutElement.minWidth;
            targetLayoutElement.preferredHeight = layoutElement.preferredHeight;
            targetLayoutElement.preferredWidth = layoutElement.preferredWidth;
        }
    }
}
