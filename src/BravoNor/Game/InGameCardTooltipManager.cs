/*
 * Shows card tooltips for reveal, play and hover, reusing tooltip views from a pool. Each tooltip
 * is placed at the card's world position, with a placement type chosen by whether the card belongs
 * to the local player. Timed tooltips are hidden by a coroutine, which then runs the caller's
 * callback. Each shown tooltip listens on its hidden signal; the handler returns it to the pool
 * and drops its card guid from the showing list that ShowOnPlayToolTip checks.
 */
using BravoNor.Common;
using BravoNor.Core.Utilities;
using strange.extensions.context.api;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Game
{
    public class InGameCardTooltipManager
    {
        private readonly Stack<CardToolTipViewComponent> TooltipPool = new Stack<CardToolTipViewComponent>();
        private readonly List<int> CurrentlyShowingToolTipGuids = new List<int>();

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject RootView { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        [Inject]
        public AsyncScheduler JobScheduler { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public CardTooltipTextFactory TextFactory { private get; set; }

        public string GetCasualText(int cardId)
        {
            return TextFactory.GetCasualText(cardId);
        }

        public string GetTargetingText(int cardId)
        {
            return TextFactory.GetTargetingText(cardId);
        }

        private bool IsLocalCard(CardView card)
        {
            int cardEntityId = card.GetCardEntityId();
            bool isLocal = GameModel.IsLocalPlayersCard(cardEntityId);

            return isLocal;
        }

        public void ShowOnRevealTooltip(CardView card, Action onCompleteCallback)
        {
            ToolTipPositionType positionType = IsLocalCard(card)
                ? ToolTipPositionType.Card
                : ToolTipPositionType.OpponentGravestone;
            
            ShowTooltip(card, positionType, GameConfig.GamePaceConfig.RevealTooltipTime, onCompleteCallback);
        }

        public void ShowOnPlayToolTip(CardView card, Action onCompleteCallback)
        {
            int tooltipGuid = card.GetCardGuid();
            // No second play tooltip is opened for a card already showing one, but the callback
            // still runs at once so the caller is not left waiting.
            if (CurrentlyShowingToolTipGuids.Contains(tooltipGuid))
            {
                NullSafeInvokeCallback(onCompleteCallback);
                return;
            }

            ToolTipPositionType positionType = IsLocalCard(card)
                ? ToolTipPositionType.Card
                : ToolTipPositionType.OpponentFighter;

            ShowTooltip(card, positionType, GameConfig.GamePaceConfig.PlayFighterTooltipTime, onCompleteCallback);
        }

        public CardToolTipViewComponent ShowHoverToolTip(CardView card)
        {
            ToolTipPositionType positionType = IsLocalCard(card)
                ? ToolTipPositionType.Card
                : ToolTipPositionType.OpponentGravestone;

            // A time of -1 schedules no timer, so a hover tooltip stays until the caller hides it.
            // The result is null when the card has no tooltip text.
            return ShowTooltip(card, positionType, -1f, null);
        }

        private CardToolTipViewComponent ShowTooltip(CardView card, ToolTipPositionType toolTipPositionType, float toolTipTime, Action onCompleteCallback)
        {
            int cardEntityId = card.GetCardEntityId();
            string toolTipBody = GetCasualText(cardEntityId);

            // With no text, no tooltip is shown and the callback runs at once.
            if (string.IsNullOrEmpty(toolTipBody))
            {
                NullSafeInvokeCallback(onCompleteCallback);
                return null;
            }

            CardToolTipViewComponent tooltip = AcquireTooltip();
            // The listener is added on each show and removed in HandleTooltipHidden, so a tooltip
            // reused from the pool starts without a listener left over from an earlier show.
            tooltip.HiddenSignal.AddListener(HandleTooltipHidden);
            int guid = card.GetCardGuid();
            tooltip.CardGuid = guid;
            // Only play tooltips check this list, so reveal or hover can add the same guid twice.
            CurrentlyShowingToolTipGuids.Add(guid);
            tooltip.Show(toolTipBody);
            Vector3 cardPosition = card.GetGameObject().transform.position;
            tooltip.UpdatePosition(cardPosition,  toolTipPositionType);

            if (toolTipTime > 0)
            {
                JobScheduler.ScheduleCoroutine(RunTooltipTimer(tooltip, toolTipTime, onCompleteCallback));
            }
            return tooltip;
        }

        private void HandleTooltipHidden(CardToolTipViewComponent tooltip)
        {
            tooltip.HiddenSignal.RemoveListener(HandleTooltipHidden);
            TooltipPool.Push(tooltip);
            // Removes one occurrence of the guid, so a card listed twice stays listed until both
            // of its tooltips are hidden.
            CurrentlyShowingToolTipGuids.Remove(tooltip.CardGuid);
        }

        private CardToolTipViewComponent AcquireTooltip()
        {
            if (TooltipPool.Count > 0)
            {
                return TooltipPool.Pop();
            }

            string ui = "Prefabs/UI/Game/ToolTipUI";
            // A new tooltip is instantiated from the prefab under the context root view only when
            // the pool is empty.
            return ResourceInstantiator.InstantiatePrefab<CardToolTipViewComponent>(ui, RootView);
        }

        private IEnumerator RunTooltipTimer(CardToolTipViewComponent tooltip, float time, Action onCompleteCallback)
        {
            yield return new WaitForSeconds(time);
            // The callback runs right after Hide. The tooltip goes back to the pool only when its
            // hidden signal fires.
            tooltip.Hide();
            NullSafeInvokeCallback(onCompleteCallback);
        }

        private static void NullSafeInvokeCallback(Action onCompleteCallback)
        {
            if (onCompleteCallback != null)
            {
                onCompleteCallback();
            }
        }
    }
}
