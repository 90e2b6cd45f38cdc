/*
 * Hands the configured CardId to the CardInspectionPanelView on the object passed to
 * PrefabInstantiated, so the panel starts inspecting that card; that object must carry the view.
 */
using UnityEngine;
using BravoNor.Common;

namespace BravoNor.CardInspection
{
    public class CardInspectionLoadableScreenRequest : PrefabListLoadableScreen
    {
        public int CardId = 0;

        protected override void PrefabInstantiated (string prefabPath, GameObject instantiatedObject)
        {
            instantiatedObject.GetComponent<CardInspectionPanelView> ().SetInspectedCard (CardId);
        }
    }
}
