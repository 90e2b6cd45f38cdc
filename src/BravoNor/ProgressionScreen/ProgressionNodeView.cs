/*
 * Shows one node on the progression map: a lock or check icon, an active or inactive base in plant
 * or zombie art, a treasure chest avatar and, for hero nodes, a hero model. SetData needs to run
 * before AttachHero, since both read CurrentState to decide how far to dim. Inspector fields hold
 * offsets, scales, chest prefab paths and dim amounts; the mediator asks GetAvatarPrefabPath which
 * chest to load, instantiates it and hands it back through SetData. Press and release gesture
 * handlers are subscribed in Awake and unsubscribed in OnDestroy.
 */
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TouchScript.Gestures;
using UnityEngine;

namespace BravoNor.ProgressionScreen
{
    public class ProgressionNodeView : View
    {
        /// <summary>
        /// As the mediator assigns them: Playable is the configured node, Completed has at least
        /// one win, Locked has none.
        /// </summary>
        public enum NodeState
        {
            Locked,
            Playable,
            Completed
        }

        public Vector3 AvatarOffset = Vector3.zero;
        public Vector3 AvatarScale = Vector3.one;
        
        [Space(10)]

        public Vector3 HeroOffset = Vector3.zero;
        public Vector3 HeroScale = Vector3.one;
        [Space(10)]

        public string TreasureChestPrefabPathPlants = "Prefabs/UI/ProgressionTreasureChestPlants";
        public string TreasureChestPrefabPathZombies = "Prefabs/UI/ProgressionTreasureChestZombies";
        [Space(10)]

        public string SpecialTresureChestPrefabPathPlants = "Prefabs/UI/ProgressionSpecialTreasureChestPlants";
        public string SpecialTresureChestPrefabPathZombies = "Prefabs/UI/ProgressionSpecialTreasureChestZombies";
        public GameObject LockIconPlants;
        public GameObject LockIconZombies;
        public GameObject CheckIcon;

        public GameObject ActiveZombieBase;
        public GameObject InactiveZombieBase;
        public GameObject ActivePlantBase;
        public GameObject InactivePlantBase;

        /// <summary>
        /// Fraction of brightness removed: 0 leaves full brightness, 1 sets the dimmer target to 0.
        /// </summary>
        [Range(0, 1)]
        public float LockedNodeDimAmount;
        [Range(0, 1)]
        public float CompletedNodeDimAmount;
        [Range(0, 1)]
        public float HeroDimAmount;

        public readonly Signal<int> PressedSignal = new Signal<int>();

        public GameObject AvatarParent;
        NodeState CurrentState;
        ProgressionAvatarView Avatar;

        GameObject Hero;
        Vector3 OriginalHeroPosition;

        protected override void Awake()
        {
            base.gameObject.GetComponent<PressGesture>().Pressed += OnPressed;
            base.gameObject.GetComponent<ReleaseGesture>().Released += OnReleased;
            
            base.Awake();
        }
        
        protected override void OnDestroy()
        {
            base.gameObject.GetComponent<PressGesture>().Pressed -= OnPressed;
            base.gameObject.GetComponent<ReleaseGesture>().Released -= OnReleased;
            
            base.OnDestroy();
        }

        public void SetData(string nodeId, int nodeIndex, NodeState nodeState, FactionType factionType, ProgressionAvatarView avatar)
        {
            CurrentState = nodeState;
            Avatar = avatar;

            // Locked shows the lock icon, Completed the check icon and Playable neither; avatar
            // flags are set only for Completed and Playable.
            switch(nodeState)
            {
                case NodeState.Completed:
                    SetIconState(false, true, factionType);
                    avatar.SetIsNodeComplete(true);
                    break;
                case NodeState.Locked:
                    SetIconState(true, false, factionType);
                    break;
                case NodeState.Playable:
                    SetIconState(false, false, factionType);
                    avatar.SetIsNodeActive(true);
                    break;
            }
            SetBaseState(nodeState, factionType);
            
            // Runs after CurrentState is assigned, so the avatar is dimmed for this node's state.
            AttachRepresentationGameObject(avatar);
        }

        private float GetAvatarDimAmount(NodeState nodeState)
        {
            // Playable matches no case and keeps 0, so the current node's chest is not dimmed.
            float amount = 0;
            switch(nodeState)
            {
                case NodeState.Completed:
                    amount = CompletedNodeDimAmount;
                    break;
                case NodeState.Locked:
                    amount = LockedNodeDimAmount;
                    break;
            }
            return amount;
        }

        private float GetHeroDimAmount(NodeState nodeState)
        {
            return nodeState == NodeState.Playable ? 0 : HeroDimAmount;
        }
        
        public void AttachHero(GameObject hero)
        {
            Hero = hero;
            // The hero's world position is read before reparenting and then reused as a local
            // offset added to HeroOffset.
            OriginalHeroPosition = hero.transform.position;
            // Passing false keeps the hero's local transform values rather than its world
            // position.
            hero.transform.SetParent(AvatarParent.transform, false);
            hero.transform.localPosition = HeroOffset + OriginalHeroPosition;
            hero.transform.localScale = HeroScale;
            DimGameObject(hero, GetHeroDimAmount(CurrentState));
        }

        private void AttachRepresentationGameObject(ProgressionAvatarView avatar)
        {
            avatar.transform.SetParent(AvatarParent.transform, false);
            avatar.transform.localPosition = AvatarOffset;
            avatar.transform.localScale = AvatarScale;
            
            // The layer is copied through the whole avatar hierarchy so it matches AvatarParent's
            // layer.
            BravoNor.UI.UIUtilities.SetLayerRecursively(avatar.gameObject, AvatarParent.layer);

            DimGameObject(avatar.gameObject, GetAvatarDimAmount(CurrentState));
        }

        private void DimGameObject(GameObject view, float dimAmount)
        {
            // Reuses an existing Dimmer or adds one.
            var dimmer = view.GetComponent<Dimmer>();
            if (dimmer == null)
            {
                dimmer = view.AddComponent<Dimmer>();
            }
            dimmer.ScrapeRenderers();
            // The target is 1 minus the dim amount: a dim amount of 0.3 gives a target of 0.7.
            dimmer.DimTime = 0;
            dimmer.SetTarget(1 - dimAmount);
        }

        private void SetBaseState(NodeState baseState, FactionType forFaction)
        {
            // All four bases are switched off first, so exactly one is active afterwards.
            ActivePlantBase.gameObject.SetActive(false);
            ActiveZombieBase.gameObject.SetActive(false);
            InactivePlantBase.gameObject.SetActive(false);
            InactiveZombieBase.gameObject.SetActive(false);

            GameObject baseToEnable;
            // Any faction other than Plants uses the zombie art.
            if (forFaction == FactionType.Plants)
            {
                // Completed and Locked both use the inactive base; only Playable gets the active
                // one.
                if (baseState == NodeState.Completed || baseState == NodeState.Locked)
                {
                    baseToEnable = InactivePlantBase;
                }
                else
                {
                    baseToEnable = ActivePlantBase;
                }
            }
            else
            {
                if (baseState == NodeState.Completed || baseState == NodeState.Locked)
                {
                    baseToEnable = InactiveZombieBase;
                }
                else
                {
                    baseToEnable = ActiveZombieBase;
                }
            }
            baseToEnable.gameObject.SetActive(true);
        }

        private void SetIconState(bool lockVisible, bool checkVisible, FactionType faction)
        {
            // Only the lock icon of the node's faction can show; the other faction's icon is
            // hidden.
            if (faction == FactionType.Plants)
            {
                LockIconPlants.SetActive(lockVisible);
                LockIconZombies.SetActive(false);
            }
            else
            {
                LockIconPlants.SetActive(false);
                LockIconZombies.SetActive(lockVisible);
            }

            CheckIcon.SetActive(checkVisible);
        }

        void OnReleased(object sender, System.EventArgs eventArgs)
        {

        }

        void OnPressed(object sender, System.EventArgs eventArgs)
        {
           
        }

        public string GetAvatarPrefabPath(NodeRepresentationType type, FactionType faction)
        {
            // SPECIAL and HERO nodes both use the special chest; every other type uses the normal
            // chest for the faction.
            if(type == NodeRepresentationType.SPECIAL || type == NodeRepresentationType.HERO)
            {
                return GetSpecialTreasureChestPath(faction);
            }
            
            return GetNormalTreasureChestPath(faction);
        }

        private string GetNormalTreasureChestPath(FactionType faction)
        {
            return faction == FactionType.Plants ? TreasureChestPrefabPathPlants : TreasureChestPrefabPathZombies;
        }
        
        private string GetSpecialTreasureChestPath(FactionType faction)
        {
            return faction == FactionType.Plants ? SpecialTresureChestPrefabPathPlants : SpecialTresureChestPrefabPathZombies;
        }
    }
}
