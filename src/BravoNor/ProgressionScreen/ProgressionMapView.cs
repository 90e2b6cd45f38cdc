/*
 * Builds progression map nodes from one prefab loaded from Resources, loading it the first time a
 * node is made and reusing it after that. Each new node is parented under the chosen attach point,
 * and its ProgressionNodeView is returned. A failed load throws MissingNodeViewException. The view
 * can also swap every child sprite's shared material for the stencil material.
 */
using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.ProgressionScreen
{
    public class ProgressionMapView : View
    {
        const string PROGRESSION_NODE_PATH = "Prefabs/UI/ProgressionNode";

        public float NodeCardScale = 0.2f;
        public float NodeHeroScale = 0.35f;
        public string NameKey;
        public List<GameObject> NodeAttachPoints;
        public Material StencilMaterial;

        GameObject NodeTemplate;

        public ProgressionNodeView CreateNode(int attachPoint, ResourceInstantiator resourceInstantiator)
        {
            var go = InstantiateNode(resourceInstantiator);
            
            // Passing false keeps the prefab's local transform under the attach point rather than
            // its world position. An attachPoint outside the list throws
            // ArgumentOutOfRangeException.
            go.transform.SetParent(NodeAttachPoints[attachPoint].transform, false);
            go.transform.SetAsFirstSibling();

            return go.GetComponent<ProgressionNodeView>();
        }

        GameObject InstantiateNode(ResourceInstantiator resourceInstantiator)
        {
            if (null == NodeTemplate)
            {
                NodeTemplate = resourceInstantiator.LoadResource<GameObject>(PROGRESSION_NODE_PATH);
            }

            if (null == NodeTemplate)
            {
                throw new MissingNodeViewException(PROGRESSION_NODE_PATH);
            }
            
            return resourceInstantiator.InstantiatePrefabWithoutContextAdd(NodeTemplate, null);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Drops the cached prefab, so any later node creation loads it again.
            NodeTemplate = null;
        }
        internal void FixMaterials()
        {
            // The true argument includes inactive children as well.
            foreach (var spriteRenderer in GetComponentsInChildren<SpriteRenderer>(true))
            {
                if (spriteRenderer == null)
                {
                    continue;
                }

                spriteRenderer.sharedMaterial = StencilMaterial;
            }
        }
    }
    public class MissingNodeViewException : Exception
    {
        public MissingNodeViewException(string path) : base("Missing Node Prefab at: " + path)
        {
        }
    }
}
