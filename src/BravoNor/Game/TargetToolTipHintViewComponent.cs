/*
 * View that only exposes the card tooltip that the hint mediator shows and hides.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
    public class TargetToolTipHintViewComponent : View
    {
        public CardToolTipViewComponent ToolTip;
    }
}
