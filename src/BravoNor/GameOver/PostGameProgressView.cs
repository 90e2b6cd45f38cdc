/*
 * Lays out a horizontal row of progression node views, centred on this object, and stretches a
 * connector sprite to span them. CreateNodeView creates each node as a child, puts it on this
 * object's layer at unit scale, and records it. LayoutChildren must run after every node has been
 * created, because both the spacing span and the connector width depend on the final node count.
 */
using System.Collections.Generic;
using BravoNor.ProgressionScreen;
using BravoNor.UI;
using UnityEngine;

namespace BravoNor.GameOver
{
    public class PostGameProgressView : strange.extensions.mediation.impl.View
    {
        public string NodePrefab;
        public float SpaceBetweenNodes;
        public GameObject Connector;

        /// <summary>
        /// Kept in creation order, which becomes left-to-right order in the layout.
        /// </summary>
        private readonly List<GameObject> NodeViews = new List<GameObject>();

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public ProgressionNodeView CreateNodeView(ResourceInstantiator resourceInstantiator)
        {
            var progressionNodeView = resourceInstantiator.InstantiatePrefab<ProgressionNodeView>(NodePrefab, gameObject);
            UIUtilities.SetLayerRecursively(progressionNodeView.gameObject, gameObject.layer);
            // Scale is reset to one after parenting, so nodes keep a uniform size whatever the
            // prefab's own scale.
            progressionNodeView.transform.localScale = Vector3.one;
            NodeViews.Add(progressionNodeView.gameObject);
            return progressionNodeView;
        }

        public void LayoutChildren()
        {
            LayoutConnector();
            LayoutNodeViews();
        }

        private float GetTotalWidth()
        {
            // Distance from the first node's centre to the last node's centre. For example, 4
            // nodes with a spacing of 2 give 6, and a single node gives 0.
            return (NodeViews.Count - 1) * SpaceBetweenNodes;
        }

        private void LayoutNodeViews()
        {
            // Worked example: a width of 6 gives a left edge of -3, so 4 nodes land at x = -3, -1,
            // 1 and 3. Only x is changed; y and z stay as they were.
            var halfWidth = GetTotalWidth() * 0.5f;
            var leftEdge = -halfWidth;

            for (var i = 0; i < NodeViews.Count; ++i)
            {
                LayoutNodeView(i, leftEdge);
            }
        }

        private void LayoutNodeView(int index, float leftEdge)
        {
            var nodeView = NodeViews[index];
            var nodePos = nodeView.transform.localPosition;
            nodePos.x = leftEdge + (index * SpaceBetweenNodes);
            nodeView.transform.localPosition = nodePos;
        }

        private void LayoutConnector()
        {
            var spriteRenderer = Connector.GetComponent<SpriteRenderer>();
            // With no renderer or no sprite, the connector keeps its current scale.
            if (null == spriteRenderer || null == spriteRenderer.sprite)
            {
                return;
            }
            var connectorScale = Connector.gameObject.transform.localScale;
            var spriteBounds = spriteRenderer.sprite.bounds;
            // The x scale makes the sprite's local width equal to the node span. A sprite 1.5
            // units wide and a span of 6 give a scale of 4.
            connectorScale.x = GetTotalWidth() / (spriteBounds.max.x - spriteBounds.min.x);
            Connector.gameObject.transform.localScale = connectorScale;
        }
    }
}
