/*
 * Marker component on each screen's root object; ScreenRequest.SetIsInteractive keeps Interactive
 * in step with the root's CanvasGroup.
 */
using UnityEngine;

namespace BravoNor.Common
{
    public class ScreenRoot : MonoBehaviour
    {
        public bool Interactive;
    }
}
