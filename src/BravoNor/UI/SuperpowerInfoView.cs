/*
 * Holds the inspector references for a superpower info display: card frame, name label, tagged
 * text and card holder.
 */
using BravoNor.CardInspection;
using TMPro;
using UnityEngine;

namespace BravoNor.UI {
    public class SuperpowerInfoView : MonoBehaviour {
        public CollectionCardFrameView CardView;
        public TextMeshProUGUI CardNameLabel;
        public TaggedTextWithTappableLinkView TaggedTextWithTappableLinkView;
        public RectTransform CardHolder;
    }
}
