/*
 * Sets the text, count, colour and icon of a collection header; each setter skips a field left
 * unassigned, so a prefab may leave out any of them.
 */
using BravoNor.Utilities;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI {
  public class CardCollectionHeaderView : MonoBehaviour {
    public LocalizedTextSetter HeaderLabel;
    public TextMeshProUGUI HeaderLabelText;
    public TextMeshProUGUI CountLabel;
    public Image Icon;

    public void SetLabelColor(Color color) {
      if (HeaderLabelText != null) {
        HeaderLabelText.color = color;
      }
      if (CountLabel != null) {
        CountLabel.color = color;
      }
    }

    public void SetHeader(string localizationKey) {
      if (HeaderLabel != null) {
        HeaderLabel.SetText(localizationKey);
        HeaderLabel.SetKey(localizationKey);
      }
    }

    public void SetIcon(Sprite sprite) {
      if (Icon != null) {
        Icon.sprite = sprite;
      }
    }

    /// <summary>
    /// Takes text that is already formatted; nothing here formats a number.
    /// </summary>
    public void SetCount(string text) {
      if (CountLabel != null) {
        CountLabel.text = text;
      }
    }
  }
}
