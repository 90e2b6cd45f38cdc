/*
 * Opponent superblock hand that serves its two inspector configs but reports no superblock hand of
 * its own.
 */
namespace BravoNor.Game
{
    public class OpponentSuperblockHandViewComponent : HandViewComponent, SuperblockHandView
    {
        public DrawSuperblockAnimationConfig DrawSuperblockAnimationConfig;
        public PlayNowOrLaterMessageConfig PlayNowOrLaterMessageConfig;

        public override SuperblockHandView GetSuperblockHand()
        {
            // Callers get null here, even though this component itself implements
            // SuperblockHandView.
            return null;
        }

        public DrawSuperblockAnimationConfig GetDrawSuperblockAnimationConfig()
        {
            return DrawSuperblockAnimationConfig;
        }

        public PlayNowOrLaterMessageConfig GetMessageBubbleConfig()
        {
            return PlayNowOrLaterMessageConfig;
        }
    }
}
