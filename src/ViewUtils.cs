/*
 * Null-guarded helpers for Unity UI. Each one skips its work when its target is null, so views can
 * pass references that were never assigned.
 */
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class ViewUtils
{
    public static void BindSignalToButton(this Button button, Signal signal)
    {
        if (button != null && signal != null)
        {
            // The lambda captures the signal, so each click dispatches it; calling this twice on
            // one button adds a second listener, and each click then dispatches twice.
            button.onClick.AddListener(() => { signal.Dispatch(); });
        }
    }

    public static void SetActiveSafe(GameObject obj, bool active)
    {
        // Unity's overloaded != treats destroyed objects as null as well, so destroyed targets are
        // skipped.
        if (obj != null)
        {
            obj.SetActive(active);
        }
    }

    public static void SetActiveSafe(MonoBehaviour obj, bool active)
    {
        if (obj != null)
        {
            obj.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Text takes priority; the TextMeshPro component is written only when the legacy Text is null.
    /// </summary>
    public static void SetTextOrTextMeshProText(Text ui, TextMeshProUGUI mesh, string text)
    {
        if (ui != null)
        {
            ui.text = text;
        }
        else if (mesh != null)
        {
            mesh.text = text;
        }
    }

    public static void SetTextMeshProText(TextMeshProUGUI component, string text)
    {
        if (component != null)
        {
            component.SetText(text);
        }
    }

    public static void SetDynamicImage(DynamicImage component, string image)
    {
        if (component != null)
        {
            component.SetDynamicImage(image);
        }
    }
}
