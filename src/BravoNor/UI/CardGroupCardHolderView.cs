using UnityEngine;

namespace BravoNor.UI {
  /// <summary>
  /// Marks where card frame views attach within a group child.
  /// </summary>
  public class CardGroupCardHolderView : MonoBehaviour {
    public RectTransform AttachPoint; // Card frame views for this group child will attach here.
  }
}
