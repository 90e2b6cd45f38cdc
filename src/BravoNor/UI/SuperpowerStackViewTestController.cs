/*
 * Feeds the assigned SuperpowerStackView its inspector data: a CardDataMapper gets an empty
 * CardData for each card id, then the view is initialised with the mapper, a null second argument
 * and a simple instantiator.
 */
using BravoNor.Core.Utilities;
using UnityEngine;

namespace BravoNor.UI {
    public class SuperpowerStackViewTestController : MonoBehaviour {
        public SuperpowerStackView SuperpowerStack;
        public SuperpowerStackViewData ViewData;

        void Start() {
            var mapper = new CardDataMapper();
            for (int i = 0; i < ViewData.CardIds.Count; i++) {
                mapper.SetCardData(ViewData.CardIds[i], new CardData());
            }
            
            SuperpowerStack.InitializeView(ViewData, null, new SimpleUnityGameObjectInstantiator(), mapper);
        }
    }
}
