/*
 * Adds mouse hover tooltips to the board mediator. Each frame it converts the mouse position to a
 * world point and asks for the entities overlapping it. It shows a hover tooltip for the first
 * entity that has an order in its target location, is inspectable and maps to a CardViewComponent.
 * The shown tooltip and its entity id persist between frames, so a tooltip is created only when
 * the hovered entity changes. It is hidden once nothing qualifies or input is not allowed.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Utilities;
using UnityEngine;
using BravoNor.Social;

namespace BravoNor.Game
{
    public class BoardViewMediator_PC : BoardViewMediator
    {
        [Inject]
        public EntityGestureDataFactory GestureDataFactory { private get; set; }
        [Inject]
        public EntityViewMapper EntityViewMapper { private get; set; }
        [Inject]
        public ViewEntityOverlapFinder ViewEntityOverlapFinder { private get; set; }
        [Inject]
        public InGameCardTooltipManager InGameCardTooltipManager { private get; set; }
        [Inject]
        public GameInputStateHolder GameInputStateHolder { private get; set; }
        [Inject]
        public SocialService SocialService { private get; set; }
        /// <summary>
        /// Found among parents in OnRegister; its Interactive flag gates hovering.
        /// </summary>
        ScreenRoot ScreenRoot;
        [Inject]
        public CardInspectabilityChecker CardInspectionUtilities { private get; set; }
        CardToolTipViewComponent TooltipView;
        /// <summary>
        /// Entity whose tooltip is showing; -1 means none.
        /// </summary>
        int TooltipEntity = -1;


        public override void OnRegister()
        {
            // The base call comes first so the tap and blocker listeners are still attached.
            base.OnRegister();
            ScreenRoot = GetComponentInParent<ScreenRoot>();
        }

        void Update()
        {
            HandleEntityHovered(VectorUtils.ScreenToWorldPoint((Vector2)Input.mousePosition));
        }

        void HandleEntityHovered(Vector3 position)
        {
            bool tooltipIsShown = false;

            // Hovering is only checked while the input state is SelectCardToPlayInactive, no
            // social screen is open and the screen root is interactive.
            bool isSelectCardToPlay = GameInputStateHolder.GameInputState == GameInputState.SelectCardToPlayInactive;
            // Bail if the screen element can't be interacted with
            if (ScreenRoot.Interactive == true 
					&& !SocialService.AreSocialScreenViewsOpen()
                    && isSelectCardToPlay)
            {
                List<int> overlappedEntityIds = ViewEntityOverlapFinder.GetOverlappedEntityIds(position);
                foreach (int entityId in overlappedEntityIds)
                {
                    EntityGestureData gestureData = GestureDataFactory.CreateGestureDataForEntity(entityId, (Vector2)position);
                    // An order of -1 means the entity has no slot in a target location, so it gets
                    // no tooltip.
                    if (gestureData.OrderInTargetLocation != -1 && CardInspectionUtilities.CanInspectEntity(entityId))
                    {
                        CardViewComponent view = EntityViewMapper.GetViewObject(entityId) as CardViewComponent;
                        if (view != null)
                        {
                            // Hovering the same entity as last frame keeps the existing tooltip; a
                            // new entity hides the old tooltip before showing its own.
                            if (entityId != TooltipEntity)
                            {
                                if (TooltipView != null)
                                    TooltipView.Hide();
                                TooltipView = InGameCardTooltipManager.ShowHoverToolTip(view);
                                TooltipEntity = entityId;
                            }
                            tooltipIsShown = true;

                            // The first qualifying entity wins; later overlaps are ignored.
                            break;
                        }
                    }
                }
            }

            // Reached when no entity qualified this frame, which clears the tooltip and resets the
            // tracked id to -1.
            if (!tooltipIsShown && TooltipView != null)
            {
                TooltipView.Hide();
                TooltipView = null;
                TooltipEntity = -1;
            }
        }
    }
}
