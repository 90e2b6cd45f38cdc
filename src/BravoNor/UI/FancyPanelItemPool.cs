/*
 * Pools RectTransform instances, with a template plus calls to get and return instances.
 */
using UnityEngine;

namespace BravoNor.UI {

    public interface FancyPanelItemPool {

        RectTransform GetTemplate();

        RectTransform GetInstanceFromPool();

        void ReturnInstanceToPool( RectTransform instance );
    }
}
